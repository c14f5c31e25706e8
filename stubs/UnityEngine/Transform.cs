// A stand-in for the Unity engine (no engine here): the transform, with parents. The game is 2D: turns are about z.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform myParent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
		public Transform parent {
			get { return myParent; }
			// Only position and rotation are restored; localScale stays as it was, so under a
			// scaled parent the world scale changes, unlike Unity, which adjusts localScale to
			// keep it.
			set {
				Vector3 keptPosition = position;
				Quaternion keptRotation = rotation;
				if (myParent != null) {
					myParent.children.Remove(this);
				}
				myParent = value;
				if (value != null) {
					value.children.Add(this);
				}
				position = keptPosition;
				rotation = keptRotation;
			}
		}

		public Vector3 lossyScale {
			get { return myParent == null ? localScale : Vector3.Scale(myParent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return myParent == null ? localPosition : myParent.position + myParent.rotation * Vector3.Scale(myParent.lossyScale, localPosition); }
			set {
				if (myParent == null) {
					localPosition = value;
					return;
				}
				Vector3 scale = myParent.lossyScale;
				Vector3 local = Quaternion.Inverse(myParent.rotation) * (value - myParent.position);
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		public Quaternion rotation {
			get { return myParent == null ? localRotation : myParent.rotation * localRotation; }
			set { localRotation = myParent == null ? value : Quaternion.Inverse(myParent.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>
		/// Only a direct child whose name matches exactly; Unity's Find also takes slash-separated
		/// paths.
		/// </summary>
		public Transform FindChild(string name) {
			return children.Find(child => child.name == name);
		}

		/// <summary>Moves along this transform's own axes.</summary>
		public void Translate(Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
