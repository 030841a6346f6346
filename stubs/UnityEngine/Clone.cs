// Stand-in for Unity's Instantiate: copies a GameObject hierarchy with its components and serialized field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object Clone(Object original, Transform parent, bool place, Vector3 pos, Quaternion rot, bool worldStays)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null)
			{
				// Any other Object is copied field by field, with non-serialized fields included
				// and arrays or lists shared with the original; Unity copies such an object
				// through serialization.
				var copy = (Object)memberwise.Invoke(original, null);
				copy.id = Object.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			GameObject root = Build(src, map, pairs);
			foreach (var (s, d) in pairs) CopyFields(s, d, map);
			root.name = src.name + "(Clone)";
			Transform rt = root.transform, st = src.transform;
			if (parent != null) { rt._parent = parent; parent.children.Add(rt); }
			if (place) { rt.position = pos; rt.rotation = rot; }
			else if (parent == null || worldStays) { rt.position = st.position; rt.rotation = st.rotation; }
			Engine.Refresh(root);
			return (Object)map[original];
		}

		static GameObject Build(GameObject s, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g._active = s.activeSelf;
			map[s] = g;
			if (s.transform is RectTransform) g.AddComponent(typeof(RectTransform));
			Transform t = g.transform;
			map[s.transform] = t;
			pairs.Add((s.transform, t));
			t.localPosition = s.transform.localPosition; t.localRotation = s.transform.localRotation; t.localScale = s.transform.localScale;
			foreach (Component c in s.components)
			{
				if (c is Transform || c.destroyed) continue;
				var d = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)d)._enabled = b._enabled;
				g.Attach(d);
				map[c] = d;
				pairs.Add((c, d));
			}
			foreach (Transform ch in s.transform.children)
			{
				Transform ct = Build(ch.gameObject, map, pairs).transform;
				ct._parent = t;
				t.children.Add(ct);
			}
			return g;
		}

		static bool Ser(Type t) => t.IsDefined(typeof(SerializableAttribute), false);
		static bool Stub(Type t) => t.Assembly == typeof(Object).Assembly;
		static bool Saved(Type ft)
		{
			if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft)) return true;
			if (typeof(Delegate).IsAssignableFrom(ft)) return false;
			if (ft.IsArray) return ft.GetArrayRank() == 1 && Saved(ft.GetElementType());
			if (ft.IsGenericType && !ft.IsValueType) return ft.GetGenericTypeDefinition() == typeof(List<>) && Saved(ft.GetGenericArguments()[0]);
			if (ft.IsValueType) return ft.Namespace == "UnityEngine" || Ser(ft);
			return Ser(ft) && !ft.IsAbstract && !ft.IsInterface && ft.Assembly != typeof(object).Assembly;
		}

		static void CopyFields(object s, object d, Dictionary<object, object> map)
		{
			for (Type t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!Stub(t) && (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Saved(f.FieldType))) continue;
					f.SetValue(d, Value(f.GetValue(s), map));
				}
		}

		static object Value(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Delegate d) return Rebind(d, map);
			if (v is Array a)
			{
				var n = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = n;
				for (int i = 0; i < a.Length; i++) n.SetValue(Value(a.GetValue(i), map), i);
				return n;
			}
			if (t.IsGenericType && (v is IList || v is IDictionary))
			{
				object n = Activator.CreateInstance(t);
				map[v] = n;
				if (v is IList l) foreach (object e in l) ((IList)n).Add(Value(e, map));
				else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)n)[Value(e.Key, map)] = Value(e.Value, map);
				return n;
			}
			if (Ser(t) && t.Assembly != typeof(object).Assembly)
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(Fields)) f.SetValue(n, Value(f.GetValue(v), map));
				return n;
			}
			return v;
		}

		// Listeners wired on the original call into the clone: targets and captured objects are remapped.
		static Delegate Rebind(Delegate d, Dictionary<object, object> map)
		{
			Delegate res = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				object target = part.Target, nt = target;
				if (target is Object o) nt = map.TryGetValue(o, out object m) ? m : o;
				else if (target != null && target.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) nt = Closure(target, map);
				res = Delegate.Combine(res, nt == target ? part : Delegate.CreateDelegate(part.GetType(), nt, part.Method));
			}
			return res;
		}
		static object Closure(object c, Dictionary<object, object> map)
		{
			if (map.TryGetValue(c, out object done)) return done;
			object n = memberwise.Invoke(c, null);
			bool changed = false;
			foreach (FieldInfo f in c.GetType().GetFields(Fields))
			{
				object v = f.GetValue(c), nv = v;
				if (v is Object o && map.TryGetValue(o, out object m)) nv = m;
				else if (v != null && v.GetType().IsDefined(typeof(CompilerGeneratedAttribute))) nv = Closure(v, map);
				if (nv != v) { f.SetValue(n, nv); changed = true; }
			}
			return map[c] = changed ? n : c;
		}
	}
}
