// Stand-in for the Unity engine's physics: every collider is a box, position +- localScale / 2;
// the character controller and rigidbodies move one axis at a time and stop against solid boxes;
// triggers report when they start and stop overlapping.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Physics {
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static bool[,] ignored = new bool[32, 32];
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static Collider[] colliders;
		static int collidersFrame = -1;

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore = true)
		{
			ignored [layer1, layer2] = ignored [layer2, layer1] = ignore;
		}

		static Collider[] Colliders ()
		{
			if (collidersFrame != PlayerLoop.frame) {
				collidersFrame = PlayerLoop.frame;
				colliders = GameObject.all.SelectMany (g => g.components).OfType<Collider> ().ToArray ();
			}
			return colliders.Where (c => c.Live).ToArray ();
		}

		static bool Meet (Collider a, Collider b)
		{
			return !ignored [a.gameObject.layer, b.gameObject.layer];
		}

		/// <summary>
		/// Moves the box along one axis up to the nearest solid boxes it would enter, and returns them.
		/// </summary>
		internal static Collider[] Sweep (Collider self, int axis, float distance)
		{
			Vector3 from = self.transform.position, to = from;
			to [axis] += distance;
			var hits = Colliders ().Where (o => o != self && !o.isTrigger && Meet (self, o) && self.Overlaps (o, to) && !self.Overlaps (o, from))
				.Select (o => (collider: o, edge: o.transform.position [axis] - Math.Sign (distance) * (self.transform.localScale [axis] + o.transform.localScale [axis]) / 2)).ToArray ();
			if (hits.Length > 0) {
				to [axis] = distance > 0 ? hits.Min (h => h.edge) : hits.Max (h => h.edge);
			}
			self.transform.position = to;
			return hits.Where (h => Mathf.Abs (h.edge - to [axis]) < 1e-3f).Select (h => h.collider).ToArray ();
		}

		internal static void Step ()
		{
			foreach (Rigidbody body in Colliders ().Select (c => c.attachedRigidbody).Where (b => b != null && !b.isKinematic)) {
				body.velocity += gravity * Time.deltaTime;
				Collider collider = body.GetComponent<Collider> ();
				for (int axis = 0; axis < 3; axis++) {
					foreach (Collider hit in body.velocity [axis] == 0 ? new Collider[0] : Sweep (collider, axis, body.velocity [axis] * Time.deltaTime)) {
						body.velocity [axis] = 0;
						body.gameObject.SendMessage ("OnCollisionEnter", new Collision (hit));
						hit.gameObject.SendMessage ("OnCollisionEnter", new Collision (collider));
					}
				}
			}
			Collider[] live = Colliders ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < live.Length; i++) {
				for (int j = i + 1; j < live.Length; j++) {
					Collider a = live [i], b = live [j];
					if ((a.isTrigger || b.isTrigger) && Meet (a, b) && a.Overlaps (b, a.transform.position)) {
						now.Add ((a, b));
					}
				}
			}
			foreach ((Collider a, Collider b) in now.Except (touching).Concat (touching.Except (now)).ToArray ()) {
				string message = now.Contains ((a, b)) ? "OnTriggerEnter" : "OnTriggerExit";
				if (a.Live && b.Live) {
					a.gameObject.SendMessage (message, b);
				}
				if (a.Live && b.Live) {
					b.gameObject.SendMessage (message, a);
				}
			}
			touching = now;
		}
	}

	public class Collider : Component {
		public bool isTrigger;

		public Rigidbody attachedRigidbody {
			get { return GetComponent<Rigidbody> (); }
		}

		internal bool Live {
			get { return !destroyed && gameObject.activeInHierarchy; }
		}

		internal bool Overlaps (Collider other, Vector3 at)
		{
			for (int axis = 0; axis < 3; axis++) {
				if (Mathf.Abs (at [axis] - other.transform.position [axis]) >= (transform.localScale [axis] + other.transform.localScale [axis]) / 2 - 1e-4f) {
					return false;
				}
			}
			return true;
		}
	}

	public class BoxCollider : Collider {
	}

	public class CharacterController : Collider {
		public float stepOffset;

		/// <summary>
		/// Moves along x, y and z in turn; each blocked axis adds its flag and sends
		/// OnControllerColliderHit for each box hit, with that axis as the direction.
		/// </summary>
		public CollisionFlags Move (Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			for (int axis = 0; axis < 3; axis++) {
				foreach (Collider hit in motion [axis] == 0 ? new Collider[0] : Physics.Sweep (this, axis, motion [axis])) {
					flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					Vector3 direction = Vector3.zero;
					direction [axis] = Math.Sign (motion [axis]);
					gameObject.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { collider = hit, moveDirection = direction });
				}
			}
			return flags;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collision {
		public GameObject gameObject;
		public Rigidbody rigidbody;

		public Collision (Collider other)
		{
			gameObject = other.gameObject;
			rigidbody = other.attachedRigidbody;
		}
	}

	public class ControllerColliderHit {
		public Collider collider;
		public Vector3 moveDirection;
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
}
