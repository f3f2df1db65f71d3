// The race scene (GamePlay) and the prefabs it loads: motos, cars, the ambulance, roads, gifts, coins and letters.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void RaceAssets ()
	{
		for (int i = 1; i <= 4; i++) Engine.AddPrefab ("Props/moto0" + i, Moto);
	}

	static void GamePlay ()
	{
	}

	// A child object under parent, at a local position, with a tag and components.
	static GameObject Child (GameObject parent, string name, string tag, Vector3 at, params Type[] components)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		if (tag != null) go.tag = tag;
		foreach (Type t in components) go.AddComponent (t);
		return go;
	}

	// A moto: the shop turns it on a stand (PropsControl), the race adds MotorAI. The children are the pieces that
	// MotorGen.SetMotoShow shows by helmet, driver and pipe, the rider (Driver), the glow (Guang), the shield
	// (Invincible) and the pipes' flames (Fire1..Fire5, by pipe).
	static GameObject Moto ()
	{
		GameObject moto = new GameObject ("moto");
		moto.tag = "MotorAI";
		Rigidbody body = moto.AddComponent<Rigidbody> ();
		body.useGravity = false;
		BoxCollider box = moto.AddComponent<BoxCollider> ();
		box.center = new Vector3 (0, 0.7f, 0);
		box.size = new Vector3 (0.8f, 1.4f, 2.0f);
		moto.AddComponent<AudioSource> ();
		moto.AddComponent<PropsControl> ();
		foreach (string piece in new[] { "toukui01", "toukui02", "man", "man_face", "ans", "woman", "woman_face", "woman_head",
			"paiqiguan01 1", "paiqiguan02 1", "paiqiguan02 2", "paiqiguan02 3", "paiqiguan03 1", "paiqiguan03 2", "paiqiguan03 3",
			"moto_shadow", "yaoxiang" })
			Child (moto, piece, null, new Vector3 (0, 1, 0));
		Child (moto, "Driver", "Driver", new Vector3 (0, 1.2f, -0.2f));
		Child (moto, "Guang", "Guang", new Vector3 (0, 0.5f, 1), typeof (MeshRenderer), typeof (GuangControl));
		Child (moto, "Invincible", "Invincible", Vector3.zero, typeof (MeshRenderer)).renderer.enabled = false;
		GameObject pipe1 = Child (moto, "paiqiguan01", null, new Vector3 (0.3f, 0.4f, -0.9f));
		GameObject pipe2 = Child (moto, "paiqiguan02", null, new Vector3 (0.3f, 0.4f, -0.9f));
		GameObject pipe3 = Child (moto, "paiqiguan03", null, new Vector3 (0.3f, 0.4f, -0.9f));
		Type[] flames = { typeof (ParticleEmitter), typeof (ParticleAnimator), typeof (PaticleSystem) };
		Child (pipe1, "Fire1", "Fire1", Vector3.zero, flames);
		Child (pipe1, "Fire2", "Fire2", Vector3.zero, typeof (ParticleEmitter)).particleEmitter.emit = false;
		Child (pipe2, "Fire3", "Fire3", Vector3.zero, flames);
		Child (pipe3, "Fire4", "Fire4", Vector3.zero, flames);
		GameObject fire5 = Child (moto, "Fire5", "Fire5", new Vector3 (0, 0.4f, -0.9f));
		Child (fire5, "flame1", null, Vector3.zero, typeof (ParticleEmitter)).particleEmitter.emit = false;
		Child (fire5, "flame2", null, Vector3.zero, typeof (ParticleEmitter)).particleEmitter.emit = false;
		return moto;
	}
}
