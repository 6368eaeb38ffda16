// Stand-in for Unity's Transform: a local pose under a parent, world pose derived from the chain.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool wasActive = gameObject.activeInHierarchy;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				Vector3 ps = _parent != null ? _parent.lossyScale : Vector3.one;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				rotation = r;
				position = p;
				if (!wasActive && gameObject.activeInHierarchy) Engine.AwakeAll(gameObject);
			}
		}
		internal void Attach(Transform p) { _parent = p; p.children.Add(this); }
		static float Div(float a, float b) => b == 0 ? a : a / b;
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		/// <summary>
		/// Only a direct child with that exact name is found here; Unity also takes a
		/// slash-separated path to a deeper child.
		/// </summary>
		public Transform FindChild(string n) => children.Find(c => c.name == n);
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in children.ToArray())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		internal N.Matrix4x4 localToWorld
		{
			get
			{
				var m = N.Matrix4x4.CreateScale(localScale.Sys) * N.Matrix4x4.CreateFromQuaternion(localRotation.Sys) * N.Matrix4x4.CreateTranslation(localPosition.Sys);
				return _parent == null ? m : m * _parent.localToWorld;
			}
		}
		public Vector3 TransformPoint(Vector3 p) => Vector3.From(N.Vector3.Transform(p.Sys, localToWorld));
		public Vector3 InverseTransformPoint(Vector3 p) { N.Matrix4x4.Invert(localToWorld, out var inv); return Vector3.From(N.Vector3.Transform(p.Sys, inv)); }

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.TransformPoint(localPosition);
			set => localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up { get => rotation * Vector3.up; set => rotation = FromTo(Vector3.up, value); }
		public Vector3 forward => rotation * Vector3.forward;

		static Quaternion FromTo(Vector3 from, Vector3 to)
		{
			Vector3 a = from.normalized, b = to.normalized, axis = Vector3.Cross(a, b);
			float dot = Vector3.Dot(a, b);
			if (axis.sqrMagnitude < 1e-10f) return dot > 0 ? Quaternion.identity : Quaternion.AngleAxis(180, Vector3.forward);
			return Quaternion.AngleAxis((float)System.Math.Acos(Mathf.Clamp(dot, -1, 1)) * Mathf.Rad2Deg, axis);
		}

		public void Translate(Vector3 t, Space space = Space.Self) => position += space == Space.Self ? rotation * t : t;
		public void Translate(float x, float y, float z, Space space = Space.Self) => Translate(new Vector3(x, y, z), space);
		public void Rotate(Vector3 euler, Space space = Space.Self) => Rotate(Quaternion.Euler(euler), space);
		public void Rotate(float x, float y, float z, Space space = Space.Self) => Rotate(Quaternion.Euler(x, y, z), space);
		public void Rotate(Vector3 axis, float angle, Space space = Space.Self) => Rotate(Quaternion.AngleAxis(angle, axis), space);
		void Rotate(Quaternion q, Space space)
		{
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 target, Vector3 up) { if (target != position) rotation = Quaternion.LookRotation(target - position, up); }
		public void LookAt(Transform target, Vector3 up) => LookAt(target.position, up);
	}
}
