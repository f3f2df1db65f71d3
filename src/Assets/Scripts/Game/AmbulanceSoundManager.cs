using UnityEngine;

public class AmbulanceSoundManager : MonoBehaviour {

	private AudioClip sound;
	// Use this for initialization
	void Start () {
		if(sound==null)
		{
			sound=Resource.LoadResource("Sound/ambulance") as AudioClip;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!Config.isCrash&&Config.isPlaySound)
		{
				// Only start when idle, so the looping clip isn't restarted every frame.
				if(!audio.isPlaying)
				{
					audio.clip=sound;
					audio.loop=true;
					audio.Play();
				}
				
		}
		else{
			audio.Stop();
		}
	}
}
