// Stand-in for Unity's Transform: plain, for running the scripts outside the engine.
// World position = parent.position + parent.rotation * Scale(parent.lossyScale, localPosition).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;
		Vector3 _localEuler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 localEulerAngles
		{
			get { return new Vector3(Norm(_localEuler.x), Norm(_localEuler.y), Norm(_localEuler.z)); }
			set { _localEuler = value; }
		}

		static float Norm(float a)
		{
			float r = a % 360f;
			if (r < 0f) r += 360f;
			return r >= 360f || r == 0f ? 0f : r; // no -0
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(_localEuler); }
			set { _localEuler = value.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return _parent == null ? localEulerAngles : rotation.eulerAngles; }
			set { if (_parent == null) _localEuler = value; else rotation = Quaternion.Euler(value); }
		}

		/// <summary>
		/// Scales multiply axis by axis here, whatever the parents' rotation, while Unity reads
		/// lossyScale from the world matrix, so under a rotated parent the two can differ.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 axis, float angle)
		{
			if (axis.x == 0f && axis.y == 0f && _localEuler.x == 0f && _localEuler.y == 0f)
				_localEuler.z += axis.z > 0f ? angle : -angle;
			else
				localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Rotate(Vector3 euler)
		{
			if (euler.x == 0f && euler.y == 0f && _localEuler.x == 0f && _localEuler.y == 0f)
				_localEuler.z += euler.z;
			else
				localRotation = localRotation * Quaternion.Euler(euler);
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			for (Transform t = p; t != null; t = t._parent)
				if (t == this) throw new InvalidOperationException("SetParent would make a loop");
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasFlat = Unrotated(this);
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				if (!(wasFlat && Unrotated(this))) rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		// True when no transform above t is rotated (then local euler angles stay as they are).
		static bool Unrotated(Transform t)
		{
			for (t = t._parent; t != null; t = t._parent)
				if (t._localEuler != Vector3.zero) return false;
			return true;
		}

		internal void DetachSilently() { _parent?.children.Remove(this); _parent = null; }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the List's ArgumentOutOfRangeException here, while Unity
		/// throws its own UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
