// Stand-in for the Unity engine's physics (UnityEngine): plain axis-aligned boxes in world space (the
// transform's rotation and scale are ignored); a CharacterController lands on solids and crosses triggers.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		internal static List<Collider> all = new();
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;

		public Collider () => all.Add(this);

		internal Vector3 Min => transform.position + center - size / 2;
		internal Vector3 Max => transform.position + center + size / 2;
		internal bool Usable => enabled && !dead && go.Live;
	}

	public class BoxCollider : Collider {}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public class CharacterController : Collider {
		HashSet<Collider> inside = new();

		public bool isGrounded { get; private set; }

		public void Move (Vector3 motion) {
			float bottom = Min.y;
			transform.position += motion;
			all.RemoveAll(c => c.dead);

			// Landing: the highest solid below whose top it has just passed, from no more than a step above.
			Vector3 lo = Min, hi = Max;
			Collider floor = null;
			foreach (Collider c in all) {
				if (c == this || c.isTrigger || !c.Usable)
					continue;
				Vector3 cl = c.Min, ch = c.Max;
				if (lo.x < ch.x && hi.x > cl.x && lo.z < ch.z && hi.z > cl.z && lo.y < ch.y && bottom >= ch.y - 0.35f
					&& (floor == null || ch.y > floor.Max.y))
					floor = c;
			}
			isGrounded = floor != null;
			if (isGrounded) {
				transform.position += new Vector3(0, floor.Max.y - lo.y, 0);
				gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = floor.gameObject });
			}

			HashSet<Collider> now = new();
			lo = Min;
			hi = Max;
			foreach (Collider c in all)
				if (c != this && c.isTrigger && c.Usable && Overlap(lo, hi, c.Min, c.Max))
					now.Add(c);
			HashSet<Collider> before = inside;
			inside = now;
			foreach (Collider c in now)
				if (!before.Contains(c) && c.Usable)
					Touch(c, "OnTriggerEnter");
			foreach (Collider c in before)
				if (!now.Contains(c) && c.Usable)
					Touch(c, "OnTriggerExit");
		}

		void Touch (Collider trigger, string message) {
			gameObject.SendMessage(message, trigger);
			trigger.gameObject.SendMessage(message, this);
		}

		static bool Overlap (Vector3 lo, Vector3 hi, Vector3 cl, Vector3 ch) {
			return lo.x < ch.x && hi.x > cl.x && lo.y < ch.y && hi.y > cl.y && lo.z < ch.z && hi.z > cl.z;
		}
	}
}
