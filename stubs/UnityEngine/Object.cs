// Stand-in for UnityEngine.Object, Component, Behaviour, Debug, Time and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	/// <summary>
	/// Only Self is defined, unlike Unity's Space, which also has World.
	/// </summary>
	public enum Space { Self }

	public class Object
	{
		static int nextId;
		internal bool destroyed;
		internal int id = NewId();
		internal static int NewId() => System.Threading.Interlocked.Increment(ref nextId);
		string _name = "";

		public string name
		{
			get => this is Component c && c.go != null ? c.go.name : _name;
			set { if (this is Component c && c.go != null) c.go.name = value; else _name = value; }
		}
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (a is null) return b is null || b.destroyed;
			if (b is null) return a.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public static void Destroy(Object obj, float t = 0f) { if (obj) Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (obj) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { GameObject g = (target as GameObject) ?? (target as Component)?.go; if (g) g.transform.root.gameObject.dontDestroy = true; }

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, default, default, true);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation, true);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) { foreach (Object o in FindObjectsOfType(type)) return o; return null; }
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		public static Object[] FindObjectsOfType(Type type)
		{
			var res = new List<Object>();
			foreach (GameObject g in Engine.objects.ToArray())
				if (g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g)) res.Add(g);
					foreach (Component c in g.components) if (type.IsInstanceOfType(c)) res.Add(c);
				}
			return res.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public string tag => go.tag;
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb) Engine.Sync(mb); }
		}
		public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
	}

	public static class Debug
	{
		static string Str(object m) => m == null ? "Null" : m.ToString();
		public static void Log(object message) => Engine.Log(Str(message));
		/// <summary>
		/// Logs through the same path as Log with no error level, unlike Unity, where LogError
		/// marks the entry as an error.
		/// </summary>
		public static void LogError(object message) => Log(message);
		/// <summary>
		/// Only the type name and message are written, with no stack trace, unlike Unity, which
		/// logs the whole exception.
		/// </summary>
		public static void LogException(Exception exception) => Log(exception.GetType().Name + ": " + exception.Message);
	}

	public static class Time
	{
		internal static double t, ut, fixedT, levelStart;
		public static float time => (float)t;
		public static float realtimeSinceStartup => (float)ut;
		public static float timeSinceLevelLoad => (float)(t - levelStart);
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	/// <summary>
	/// The bounds are dropped here, unlike Unity's RangeAttribute, which keeps them as its min and
	/// max fields.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type, Type type2 = null, Type type3 = null) { } }
}
