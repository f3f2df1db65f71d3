/*
 * Drives the speed-up particle emitter. In main play mode its sideways force is seven times the
 * motorcycle's swing. Start and stop calls toggle emission and total how long it has emitted.
 */
using UnityEngine;

public class PaticleSystem : MonoBehaviour {
    ParticleAnimator particleAnimator;
    bool isFirst = true;
    float gameTime;
    float speedUpTime;
    ItemType currentItemType;

    void Start() {
        particleAnimator = gameObject.GetComponent<ParticleAnimator>();
    }

    void Update() {
        if (Config.CurrentMode == GameMode.MainPlayMode) {
            DirectionControl();
        }
    }

    void DirectionControl() {
        float swing = ComponentFactory.motorGen.GetMotorAI().GetSwing();
        particleAnimator.force = new Vector3(swing * 7, 0, 0);
    }

    public void StopParticle() {
        if (!isFirst)
            speedUpTime += Time.time - gameTime;
        // isFirst true means no open emitting run, so a second StartParticle call does not restart
        // the timing.
        isFirst = true;
        gameObject.particleEmitter.emit = false;
    }

    public void StartParticle() {
        if (isFirst) {
            gameTime = Time.time;
            isFirst = false;
        }
        gameObject.particleEmitter.emit = true;
    }

    public float GetSpeedUpTime() {
        if (!isFirst) {
            // Adds the open run's time and restarts gameTime at now, so repeated calls don't count
            // the same seconds twice.
            speedUpTime += Time.time - gameTime;
            gameTime = Time.time;
        }
        Config.speedupTime = speedUpTime;
        return Config.speedupTime;
    }
}
