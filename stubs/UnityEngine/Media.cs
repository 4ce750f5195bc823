// Stand-in for the Unity engine's cameras, animators, particles, sprites and audio. Nothing is
// drawn; a camera prints its change of projection, and an audio source each clip it starts
// unmuted, which is what the player hears.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		bool isOrthographic = true;
		public float orthographicSize = 5;
		public Rect rect = new Rect (0, 0, 1, 1);

		public static Camera main {
			get { return GameObject.all.Where (g => g.activeInHierarchy && g.CompareTag ("MainCamera")).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public bool orthographic {
			get { return isOrthographic; }
			set {
				isOrthographic = value;
				Debug.Log ("camera: " + gameObject.name + (value ? " orthographic" : " perspective"));
			}
		}

		public Vector3 WorldToScreenPoint (Vector3 position)
		{
			Vector3 d = position - transform.position;
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3 ((d.x / halfWidth + 1) * Screen.width / 2, (d.y / orthographicSize + 1) * Screen.height / 2, d.z);
		}
	}

	/// <summary>
	/// SetTrigger makes that state current; a state with a clip length in lengths returns to the
	/// previous one when its clip has played.
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1;
		public Dictionary<string, float> lengths = new Dictionary<string, float> ();
		string state = "", previous = "";
		float played;

		public void SetTrigger (string name)
		{
			if (state != name) {
				previous = state;
			}
			state = name;
			played = 0;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer)
		{
			return new AnimatorStateInfo { nameHash = StringToHash ("Base Layer." + state) };
		}

		public static int StringToHash (string name)
		{
			return name.GetHashCode ();
		}

		void Update ()
		{
			if (lengths.TryGetValue (state, out float length) && (played += Time.deltaTime * speed) >= length) {
				state = previous;
			}
		}
	}

	public struct AnimatorStateInfo {
		public int nameHash;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1, volume = 1;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			PlayOneShot (clip);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale = 1)
		{
			if (!mute) {
				Debug.Log ("sound: " + clip.name);
			}
		}
	}
}
