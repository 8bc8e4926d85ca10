// Stand-in for the Unity engine's Transform: the hierarchy and its local and world placement.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		[System.NonSerialized] internal Transform _parent;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal IEnumerable<Transform> Subtree (){
			yield return this;
			foreach(Transform c in children.ToList())
				foreach(Transform t in c.Subtree())
					yield return t;
		}

		internal void SetParentLocal (Transform p){
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}

		// Keeps the world placement, as the engine does when a parent is set.
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				SetParentLocal(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value ? value.lossyScale : Vector3.one;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				Scene.Refresh(gameObject);
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		/// <summary>
		/// A bad index throws the list's ArgumentOutOfRangeException here, while Unity throws its
		/// own out-of-bounds exception.
		/// </summary>
		public Transform GetChild (int index){
			return children[index];
		}

		public Vector3 lossyScale {
			get { return _parent ? Vector3.Scale(_parent.lossyScale, localScale) : localScale; }
		}

		public Quaternion rotation {
			get { return _parent ? _parent.rotation * localRotation : localRotation; }
			set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; }
		}

		public Vector3 position {
			get { return _parent ? _parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 TransformPoint (Vector3 p){
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent ? _parent.TransformPoint(local) : local;
		}

		public Vector3 InverseTransformPoint (Vector3 p){
			if(_parent) p = _parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		/// <summary>
		/// Matches only direct children by exact name, unlike Unity, whose lookup also follows
		/// slash-separated paths.
		/// </summary>
		public Transform FindChild (string name){
			return children.FirstOrDefault(c => c.name == name);
		}
	}
}
