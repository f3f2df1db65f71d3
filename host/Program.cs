// The start: plays the Unity player's part. It starts the game server stand-in, points the game's URL settings at
// it and reads commands, one per line, from the keyboard or a piped file; HomePage loads when the first command other
// than net or url comes, so that those apply to the start. The saved values are written when it ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main (string[] args)
	{
		using (GameServer.Server server = new GameServer.Server ())
		{
			HighScoreService.URL = server.Url;
			GUIHomePage.shareXmlUrl = server.ShareXmlUrl;
			Application.persistentDataPath = Path.Combine (Directory.GetCurrentDirectory (), "save");
			Scenes.Register ();
			Console.WriteLine ("game server stand-in at " + server.Url + "; type 'help' for the commands");
			string line;
			int heard = 0;
			bool started = false;
			while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null)
			{
				line = line.Trim ();
				if (line.Length == 0 || line.StartsWith ("#")) continue;
				if (line == "quit") break;
				string command = line.Split (' ')[0];
				if (!started && command != "net" && command != "url")
				{
					started = true;
					Engine.LoadLevel ("HomePage");
				}
				try { Run (line); }
				catch (Exception e) { Console.WriteLine ("? " + e.Message); }
				// The sounds the command's frames played.
				if (AudioSource.Played.Count > heard) Console.WriteLine ("[sounds] " + string.Join (", ", AudioSource.Played.GetRange (heard, AudioSource.Played.Count - heard)));
				heard = AudioSource.Played.Count;
				// Let the game's own threads (login, leaderboard) answer before the next command.
				Thread.Sleep (50);
			}
			PlayerPrefs.Save ();
		}
		return 0;
	}

	const string Help = "commands: frames N | screen | tap X Y | press NAME [K] | drag X Y DX DY | key NAME | hold NAME N | "
		+ "tilt X | type TEXT | net on|off | url URL | pause | prefs | quit";

	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static void Run (string line)
	{
		string[] w = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
		case "frames": Engine.Frames (int.Parse (w[1])); break;
		case "screen":
			foreach (DrawItem d in GUI.LastFrame) Console.WriteLine ("  " + d);
			break;
		case "tap": Engine.Tap (F (w[1]), F (w[2])); break;
		case "press":
			if (!Engine.Press (w[1], w.Length > 2 ? int.Parse (w[2]) : 1)) Console.WriteLine ("? the last frame drew no button " + w[1]);
			break;
		case "drag": Engine.Drag (F (w[1]), F (w[2]), F (w[3]), F (w[4])); break;
		case "key": Engine.Key (ParseKey (w[1])); break;
		case "hold": Engine.Hold (ParseKey (w[1]), int.Parse (w[2])); break;
		case "tilt": Engine.Tilt (F (w[1])); break;
		case "type": Engine.Type (w.Length > 1 ? line.Substring (line.IndexOf (' ') + 1) : ""); break;
		case "net":
			Application.internetReachability = w[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "pause": Engine.Broadcast ("OnApplicationPause", true); Engine.Frame (); break;
		case "url": HighScoreService.URL = w[1]; break;
		case "prefs":
			foreach (KeyValuePair<string, object> kv in Engine.SavedValues ()) Console.WriteLine ("  " + kv.Key + " = " + kv.Value);
			break;
		default: Console.WriteLine (Help); break;
		}
	}

	static KeyCode ParseKey (string name) { return (KeyCode)Enum.Parse (typeof (KeyCode), name, true); }
}
