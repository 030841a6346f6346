// Stand-in for UnityEngine.GameObject, Transform and RectTransform (hierarchy, activation, component lookup).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroy, isAsset;
		internal bool _active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject => this;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			isAsset = Engine.buildingAsset > 0;
			transform = new Transform();
			Attach(transform);
			if (!isAsset) Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		[Obsolete] public bool active => activeInHierarchy;
		public void SetActive(bool value)
		{
			if (_active == value) return;
			_active = value;
			Engine.Refresh(this);
		}
		/// <summary>
		/// Compares the strings only, so a tag that is not defined just gives false, whereas Unity
		/// reports an error for it.
		/// </summary>
		public bool CompareTag(string tag) => this.tag == tag;

		internal void Attach(Component c) { c.go = this; components.Add(c); if (c is MonoBehaviour mb && !isAsset) Engine.behaviours.Add(mb); }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) { if (type == typeof(RectTransform) && !(transform is RectTransform)) SwapToRect(); return transform; }
			if (type.Namespace == "UnityEngine.UI" && !(transform is RectTransform)) SwapToRect();
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Sync(mb);
			return c;
		}
		void SwapToRect()
		{
			var r = new RectTransform();
			r.CopyFrom(transform);
			components[components.IndexOf(transform)] = r;
			r.go = this;
			transform.destroyed = true;
			transform = r;
		}

		static bool Is(object c, Type t) => c != null && t.IsInstanceOfType(c) && !((Object)c).destroyed;
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) { foreach (Component c in components) if (Is(c, type)) return c; return null; }
		public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in components) if (Is(c, typeof(T))) l.Add((T)(object)c); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(this, l, includeInactive); return l.ToArray(); }
		static void Collect<T>(GameObject g, List<T> l, bool inactive)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (Is(c, typeof(T))) l.Add((T)(object)c);
			foreach (Transform ch in g.transform.children.ToArray()) Collect(ch.gameObject, l, inactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && Engine.Method(mb.GetType(), methodName) != null) { found = true; Engine.Call(mb, methodName, value); }
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] p = name.TrimStart('/').Split('/', 2);
				foreach (GameObject g in Engine.objects) if (g.transform.parent == null && g.name == p[0] && g.activeInHierarchy) { Transform t = g.transform.Find(p[1]); if (t != null && t.gameObject.activeInHierarchy) return t.gameObject; }
				return null;
			}
			foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform o)
		{
			localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale;
			_parent = o._parent; children.AddRange(o.children);
			foreach (Transform c in children) c._parent = this;
			if (_parent != null) _parent.children[_parent.children.IndexOf(o)] = this;
		}

		public Transform parent => _parent;
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			for (Transform t = p; t != null; t = t._parent) if (t == this) return;
			Vector3 pos = position, sc = lossyScale; Quaternion rot = rotation;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				localScale = new Vector3(D(sc.x, ps.x), D(sc.y, ps.y), D(sc.z, ps.z));
			}
			Engine.Refresh(gameObject);
		}
		static float D(float a, float b) => b == 0 ? a : a / b;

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
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? l : _parent.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 p = (_parent == null ? w : _parent.InverseTransformPoint(w)) - localPosition;
			p = Quaternion.Inverse(localRotation) * p;
			return new Vector3(D(p.x, localScale.x), D(p.y, localScale.y), D(p.z, localScale.z));
		}

		public void Translate(Vector3 t, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * t : t;
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 0) rotation = Quaternion.Euler(-Mathf.Atan2(d.y, new Vector2(d.x, d.z).magnitude) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0); }

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100, 100);
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta;
				if (parent is RectTransform p) { Rect pr = p.rect; size += Vector2.Scale(anchorMax - anchorMin, new Vector2(pr.width, pr.height)); }
				else size += Vector2.Scale(anchorMax - anchorMin, new Vector2(Screen.width, Screen.height));
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}
}
