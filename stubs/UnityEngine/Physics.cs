// Stand-in for the Unity engine's 2D physics: bodies and colliders hold state; the host moves the
// bodies in the frame loop and reports contacts (Engine.Contact). There is no collision detection.
namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D {
	}

	public class Collision2D {
		public Collider2D collider;
		public Transform transform;

		public Collision2D (GameObject other) {
			collider = other.GetComponent<Collider2D> ();
			transform = other.transform;
		}
	}

	public static class Physics2D {
		/// <summary>
		/// Nothing to do: the stand-in detects no collisions.
		/// </summary>
		public static void IgnoreCollision (Collider2D collider1, Collider2D collider2) {
		}
	}
}
