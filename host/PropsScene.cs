// The shop scene (Props) with the coin store, and the shop's item models.
using UnityEngine;

public static partial class Scenes
{
	// The item models the shop's Items tab shows: nitrogen, magnet, shield and time.
	static void PropsAssets ()
	{
		foreach (string item in new[] { "danqi", "xitieshi", "dunpai", "lock" })
		{
			string name = item;
			Engine.AddPrefab ("Props/" + name, () => {
				GameObject model = new GameObject (name);
				model.AddComponent<MeshRenderer> ();
				model.transform.position = Config.motoPositionInProps;
				return model;
			});
		}
	}

	// The shop's camera (the moto's glow reads the camera tagged CameraControl), GUIProps with its art arrays,
	// the coin store on "ScreenStore" (the billing callbacks go to that name) and the back key.
	static void Props ()
	{
		GameObject camera = Add ("Main Camera", typeof (Camera));
		camera.tag = "CameraControl";
		GUIProps props = Add ("Props", typeof (GUIProps), typeof (OnKeyDown)).GetComponent<GUIProps> ();
		props.currentCamera = camera.camera;
		props.props1 = Textures ("props1-", 4);
		props.props2 = Textures ("props2-", 2);
		props.props3 = Textures ("props3-", 3);
		props.props4 = Textures ("props4-", 2);
		props.props5 = Textures ("props5-", 4);
		Add ("ScreenStore", typeof (GUIStore));
	}
}
