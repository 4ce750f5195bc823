// The host's command runner: each typed command acts on the scene and runs frames, then a status
// line tells what the screen would show.
using System;
using System.Linq;
using UnityEngine;

public static class Commands {
	public static bool quit;

	public static string Run (string line)
	{
		// At most two parts, so the argument keeps its inner spaces; an empty line gives null
		// here, which falls to the unknown-command reply.
		string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words [1] : "";
		switch (words.FirstOrDefault ()) {
		case "click":
			GameObject button = GameObject.Find (arg);
			if (button == null) {
				return "no button " + arg + " on screen";
			}
			// OnClick runs a button's or toggle's delegates; the frame after it lets their results
			// reach the status.
			button.SendMessage ("OnClick");
			Frames (1);
			break;
		case "key":
			if (!Enum.TryParse (arg, out KeyCode key) || key == KeyCode.None) {
				return "no key " + arg;
			}
			// Input reports this key only on the next frame.
			Input.key = key;
			Frames (1);
			break;
		case "swipe":
			int direction = Array.IndexOf (new[] { "up", "down", "left", "right" }, arg);
			if (direction < 0) {
				return "no swipe " + arg;
			}
			Vector3 centre = new Vector3 (Screen.width / 2, Screen.height / 2, 0);
			Input.mousePosition = centre;
			Input.mouseDown = true;
			Frames (1);
			// Offsets follow the names' order: "left" (index 2) releases 200 pixels left of the
			// press, past the 50-pixel minimum a flick needs.
			Input.mousePosition = centre + new[] { new Vector3 (0, 200, 0), new Vector3 (0, -200, 0), new Vector3 (-200, 0, 0), new Vector3 (200, 0, 0) } [direction];
			Input.mouseUp = true;
			Frames (1);
			break;
		case "wait":
			if (!float.TryParse (arg, out float seconds) || seconds < 0) {
				return "no time " + arg;
			}
			// One frame per sixtieth of a second: "wait 1.5" runs 90 frames, or fewer if a frame
			// asks to quit.
			Frames ((int)Math.Round (seconds * 60));
			break;
		case "pause":
		case "resume":
			PlayerLoop.Broadcast ("OnApplicationPause", words [0] == "pause");
			break;
		case "quit":
			Quit ();
			break;
		default:
			return "unknown command: " + line;
		}
		// A frame may have called Application.Quit; OnApplicationQuit is then sent before the
		// status.
		if (Application.quitRequested) {
			Quit ();
		}
		return Status ();
	}

	static void Frames (int count)
	{
		// No frame runs after one has requested quitting.
		for (int i = 0; i < count && !Application.quitRequested; i++) {
			PlayerLoop.Frame ();
		}
	}

	/// <summary>
	/// Sends OnApplicationQuit once, as the engine does when the application ends.
	/// </summary>
	public static void Quit ()
	{
		if (!quit) {
			// The set flag also ends Program's read loop.
			quit = true;
			PlayerLoop.Broadcast ("OnApplicationQuit");
		}
	}

	public static string Status ()
	{
		Level level = SingletonMonoBehaviour<Level>.Instance;
		// Shown only while the player object is active; otherwise the status reads dead.
		Vector3 p = Scene.player.transform.position;
		return string.Format ("t={0:F2} score={1} level={2} gravityPower={3} gravity={4:F2} player={5} kick={6:F2} burst={7:F2} timeScale={8} panels={9} ranking={10}",
			Time.time, Scene.scoreLabel.text, level.level, Gravity.gravityPower, Physics.gravity.y,
			Scene.player.gameObject.activeSelf ? p.x.ToString ("F2") + "," + p.y.ToString ("F2") : "dead",
			Scene.kickGauge.value, Scene.burstGauge.value, Time.timeScale,
			string.Join (",", Scene.panels.Where (g => g.activeSelf).Select (g => g.name)), string.Join ("|", Scene.rankingLabels.Select (l => l.text)));
	}
}
