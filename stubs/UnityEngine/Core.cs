// Stand-in for the Unity engine's services: Time, Input, Screen, Debug, Application, PlayerPrefs,
// WaitForSeconds, ScriptableObject and the script attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

	/// <summary>
	/// The host sets the key, the mouse button's press or release and its position; the key and the
	/// button hold for one frame.
	/// </summary>
	public static class Input {
		public static KeyCode key;
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static bool GetKeyDown (KeyCode k) { return k == key; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Debug {
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application {
		public static bool isEditor;
		public static int targetFrameRate;
		public static int loadedLevel;
		public static bool quitRequested;

		public static void Quit ()
		{
			quitRequested = true;
		}

		/// <summary>
		/// At the next frame's start, every object not kept by DontDestroyOnLoad is destroyed and
		/// the host's scene is built again.
		/// </summary>
		public static void LoadLevel (int level)
		{
			loadedLevel = level;
			PlayerLoop.loading = true;
		}
	}

	/// <summary>
	/// Kept in memory, read from PlayerPrefs.txt in the working folder at first use and written
	/// there by Save.
	/// </summary>
	public static class PlayerPrefs {
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					foreach (string[] line in File.Exists (FILE) ? File.ReadAllLines (FILE).Select (l => l.Split ('\t')) : new string[0][]) {
						values [line [0]] = line [1] == "i" ? int.Parse (line [2], CultureInfo.InvariantCulture) : float.Parse (line [2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Values.TryGetValue (key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return Values.TryGetValue (key, out object v) && v is float f ? f : defaultValue;
		}

		public static void SetInt (string key, int value) { Values [key] = value; }
		public static void SetFloat (string key, float value) { Values [key] = value; }
		public static void DeleteAll () { Values.Clear (); }

		public static void Save ()
		{
			File.WriteAllLines (FILE, Values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + ((IFormattable)p.Value).ToString (null, CultureInfo.InvariantCulture)));
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class ScriptableObject : Object {
	}

	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menu)
		{
		}
	}

	public class RequireComponent : Attribute {
		public Type type;

		public RequireComponent (Type type)
		{
			this.type = type;
		}
	}
}
