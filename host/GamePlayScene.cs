// The race scene (GamePlay) and the prefabs it loads: motos, cars, the ambulance, roads, gifts, coins and letters.
// Lanes sit at x = -2, 0, 2 and the road runs along +z; roads come in 640 m segments.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	const float Segment = 640;

	static void RaceAssets ()
	{
		for (int i = 1; i <= 4; i++) Engine.AddPrefab ("Props/moto0" + i, Moto);
		Engine.AddPrefab ("CarObject/ClosedCar", () => Car ("ClosedCar", new Vector3 (1.6f, 1.5f, 4)));
		Engine.AddPrefab ("CarObject/PickUpCar", () => Car ("PickUpCar", new Vector3 (1.7f, 1.8f, 5)));
		Engine.AddPrefab ("CarObject/FreightCar", () => Car ("FreightCar", new Vector3 (1.8f, 3, 9)));
		Engine.AddPrefab ("CarObject/FireTruck", () => Car ("FireTruck", new Vector3 (1.8f, 3, 8)));
		Engine.AddPrefab ("CarObject/PikaCar", () => Car ("PikaCar", new Vector3 (1.7f, 1.8f, 5)));
		Engine.AddPrefab ("CarObject/SchoolBus", () => Car ("SchoolBus", new Vector3 (1.8f, 3, 9)));
		Engine.AddPrefab ("CarObject/jiuhuche", Ambulance);
		foreach (string gift in new[] { "danqi", "xitieshi", "dunpai", "lock", "baoshi" })
			Engine.AddPrefab ("Props/PropsGIft/" + gift, () => Pickup (gift, 1, new Vector3 (1, 1, 1)));
		Engine.AddPrefab ("Roads/RoadHighwayOne", () => Road ("RoadHighwayOne", false,
			"NewBridgeRoad", "NewSeaRoad", "NewHillRoad", "NewTunnelRoad", "NewFlowerRoad", "NewGrassRoad"));
		Engine.AddPrefab ("Roads/RoadPark", () => Road ("RoadPark", true, "Parklake", "Parkprecipice", "ParkTunnel", "Parkice", "ParkGrass"));
		Engine.AddPrefab ("Roads/RoadTown", () => Road ("RoadTown", true, "ShopRoad", "BridgeRoad", "SuidaoRoad", "WaterRoad", "HouseRoad"));
		Engine.AddPrefab ("Roads/GoldRoads", GoldRoad);
	}

	static void GamePlay ()
	{
		GameObject camera = Add ("Main Camera", typeof (Camera), typeof (CameraControl));
		camera.tag = "CameraControl";
		camera.transform.position = new Vector3 (0, 7, 2);
		Add ("MotorGen", typeof (MotorGen)).tag = "MotorGen";
		Add ("MoveObstacleGen", typeof (MoveObstacleGen)).tag = "MoveObstacleGen";
		Add ("RoadGen", typeof (RoadGen), typeof (RoadHandler)).tag = "RoadGen";
		GameObject statics = Add ("StaticObstacleGen", typeof (StaticObstacleGen));
		statics.tag = "StaticObstacleGen";
		statics.GetComponent<StaticObstacleGen> ().goldPre = Engine.BuildAsset (() => Pickup ("gold", 0.5f, new Vector3 (0.8f, 0.8f, 0.8f)));
		statics.GetComponent<StaticObstacleGen> ().letterPre = Engine.BuildAsset (() => Pickup ("letter", 1, new Vector3 (1, 1, 1)));
		Add ("PropertiesGen", typeof (PropertiesGen)).tag = "PropertiesGen";
		Add ("TaskSystem", typeof (TaskSystem)).tag = "TaskSystem";
		Add ("BgSoundSys", typeof (AudioSource), typeof (BgSoundSys));
		foreach (string source in new[] { "goldSource", "letterSource", "overCarSource", "GameOver" }) Add (source, typeof (AudioSource));
		// OnKeyDown before the in-game store, so that the store's back key returns to save-me in the same frame.
		GameObject gui = Add ("MainPlay", typeof (GUIMainPage), typeof (Panel), typeof (InputController), typeof (MessageSys),
			typeof (GUITipMessage), typeof (GUIPause), typeof (GUIGameOver), typeof (OnKeyDown));
		GUIMainPage hud = gui.GetComponent<GUIMainPage> ();
		hud.itemTextures = Textures ("itemTextures", 4);
		hud.loadings = Textures ("loadings", 10);
		hud.helpTextures = Textures ("helpTextures", 3);
		gui.GetComponent<Panel> ().gears = Textures ("gears", 5);
		Messages (gui.GetComponent<MessageSys> ());
		Messages (gui.GetComponent<GUITipMessage> ());
		// The tips' textures remove themselves once shown.
		gui.GetComponent<GUITipMessage> ().letterTexture.gameObject.AddComponent<Destory> ();
		gui.GetComponent<GUITipMessage> ().dailyMissionCompleteTexture.gameObject.AddComponent<Destory> ();
		Add ("SaveMe", typeof (GUISaveMe));
		Add ("ScreenMainPlayStore", typeof (GUIMainPlayStore));
	}

	// The animated GUITexture templates that the script instantiates, one per GUITexture field, textured after it.
	// Their blank clips last a little longer than the longest time MessageSys gives a message (3.5 s), so that each
	// message runs its whole time and MessageSys's own timer ends it.
	static void Messages (MonoBehaviour script)
	{
		foreach (FieldInfo f in script.GetType ().GetFields ())
			if (f.FieldType == typeof (GUITexture))
				f.SetValue (script, Engine.BuildAsset (() => {
					GameObject go = new GameObject (f.Name);
					go.AddComponent<GUITexture> ().texture = new Texture2D (64, 64) { name = f.Name };
					go.AddComponent<Animation> ().clip = new AnimationClip { name = f.Name, length = 3.6f };
					return go;
				}).GetComponent<GUITexture> ());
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

	// A box collider on go: size, centre, trigger or solid.
	static GameObject Box (GameObject go, Vector3 size, Vector3 center, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider> ();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return go;
	}

	// A trigger across the road (all lanes and the shoulders) at local z.
	static GameObject Gate (GameObject parent, string name, float z, params Type[] scripts)
	{
		return Box (Child (parent, name, null, new Vector3 (0, 0, z), scripts), new Vector3 (10, 4, 1), new Vector3 (0, 1, 0), true);
	}

	// The solid barriers (tag "road") along both sides of a 640 m piece.
	static void Rails (GameObject piece)
	{
		foreach (float x in new[] { -3.6f, 3.6f })
			Box (Child (piece, x < 0 ? "LeftRail" : "RightRail", "road", new Vector3 (x, 0, 0)),
				new Vector3 (0.4f, 2, Segment), new Vector3 (0, 1, Segment / 2), false);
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

	// A car (tag "car") of the given box, with every texture set CarAI picks from by size and colour
	// ([0] right blinker, [1] plain, [2] left blinker).
	static GameObject Car (string name, Vector3 size)
	{
		GameObject car = new GameObject (name);
		car.tag = "car";
		car.AddComponent<MeshRenderer> ();
		car.AddComponent<Rigidbody> ().useGravity = false;
		Box (car, size, new Vector3 (0, size.y / 2, 0), false);
		CarAI ai = car.AddComponent<CarAI> ();
		foreach (FieldInfo f in typeof (CarAI).GetFields ())
			if (f.FieldType == typeof (Texture[])) f.SetValue (ai, Textures (f.Name, 3));
		return car;
	}

	// The ambulance of the time-limit task: a trigger the moto catches, with its siren.
	static GameObject Ambulance ()
	{
		GameObject car = new GameObject ("jiuhuche");
		car.AddComponent<MeshRenderer> ();
		car.AddComponent<Rigidbody> ().useGravity = false;
		Box (car, new Vector3 (1.8f, 2.5f, 5), new Vector3 (0, 1.25f, 0), true);
		car.AddComponent<AudioSource> ();
		car.AddComponent<AmbulanceSoundManager> ();
		return car;
	}

	// Something the moto picks up by driving through it: a gift (named after its kind), a coin (tag "gold",
	// GoldTrigger, a magnet pull switched off) or a letter (LetterTrigger, textured when placed).
	static GameObject Pickup (string name, float y, Vector3 size)
	{
		GameObject item = new GameObject (name);
		item.transform.position = new Vector3 (0, y, 0);
		item.AddComponent<MeshRenderer> ();
		Box (item, size, Vector3.zero, true);
		if (name == "gold")
		{
			item.tag = "gold";
			item.AddComponent<GoldTrigger> ();
			item.AddComponent<Lodestone> ().enabled = false;
		}
		if (name == "letter") item.AddComponent<LetterTrigger> ();
		return item;
	}

	// A road: 640 m pieces one after another, each with the MoveRoad gate that brings the next piece ahead (the last
	// one's index wraps to piece 0), barriers, and in the tunnels the IntoHole/OutHole gates. Distance roads carry the
	// finish line (CompletedTrigger, hidden sign) just past the start.
	static GameObject Road (string name, bool finish, params string[] pieces)
	{
		GameObject road = new GameObject (name);
		for (int i = 0; i < pieces.Length; i++)
		{
			GameObject piece = Child (road, pieces[i], null, new Vector3 (0, 0, i * Segment));
			Gate (piece, "MoveRoad", 20, typeof (MoveRoad)).GetComponent<MoveRoad> ().index = i + 1;
			Rails (piece);
			if (pieces[i].Contains ("Tunnel") || pieces[i] == "SuidaoRoad")
			{
				Gate (piece, "IntoHole", 100, typeof (IntoHole));
				Gate (piece, "OutHole", 540, typeof (OutHole));
			}
			if (finish && i == 0)
			{
				GameObject line = Gate (piece, "CompletedTrigger", 8, typeof (MeshRenderer), typeof (CompletedTrigger));
				line.tag = "MissionComplete";
				line.renderer.enabled = false;
			}
		}
		return road;
	}

	// The gold road: a 640 m piece without traffic between its gates, lined with coins from start to end.
	static GameObject GoldRoad ()
	{
		GameObject road = new GameObject ("GoldRoads");
		Child (road, "huangjinroad_men_Start", null, new Vector3 (0, 0, 20));
		Child (road, "huangjinroad_men_End", null, new Vector3 (0, 0, 600));
		Gate (road, "GoldDoorIn", 10, typeof (GoldDoorCollider));
		Gate (road, "GoldDoorOut", 630, typeof (GoldDoorCollider)).GetComponent<GoldDoorCollider> ().isShowCar = true;
		Gate (road, "GoldRoadEnd", 620, typeof (GoldRoadEndTrigger));
		Rails (road);
		return road;
	}
}
