// A stand-in for the Unity engine (no engine here): 2D colliders as boxes, bodies moved by their velocity, point hits.
using System;

namespace UnityEngine {

	public class Collider2D : Behaviour {
		public bool isTrigger;

		/// <summary>The world box the collider covers; a plain Collider2D covers nothing.</summary>
		internal virtual Rect WorldBox() { return new Rect(0, 0, 0, 0); }

		internal bool Live { get { return enabled && gameObject.activeInHierarchy && gameObject.components.Contains(this); } }

		internal bool Overlaps(Collider2D other) {
			Rect a = WorldBox();
			Rect b = other.WorldBox();
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		internal bool Covers(Vector2 point) {
			Rect box = WorldBox();
			return point.x >= box.x && point.x <= box.x + box.width && point.y >= box.y && point.y <= box.y + box.height;
		}
	}

	/// <summary>A box that follows its transform's world position and scale.</summary>
	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal override Rect WorldBox() {
			Vector3 scale = transform.lossyScale;
			Vector3 centre = transform.position + Vector3.Scale(scale, offset);
			float width = Math.Abs(size.x * scale.x);
			float height = Math.Abs(size.y * scale.y);
			return new Rect(centre.x - width / 2, centre.y - height / 2, width, height);
		}
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>
		/// Only the zero-length ray that the scripts use: the live collider under the point; where several are, the
		/// one nearest the camera (lowest z), then the first made.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Collider2D candidate in Engine.Colliders()) {
				if (candidate.Covers(origin) && (hit.collider == null || candidate.transform.position.z < hit.collider.transform.position.z)) {
					hit.collider = candidate;
				}
			}
			return hit;
		}
	}
}
