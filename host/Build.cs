using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Scene assembly helpers: named objects, inspector fields by reflection, Unity-like defaults for unset fields.
public static class Build
{
	public static readonly List<GameObject> All = new List<GameObject>();
	static readonly List<PopupLayer> popups = new List<PopupLayer>();
	static int start;
	static bool asset;
	const BindingFlags F = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	static readonly Assembly game = typeof(MenuEventListener).Assembly;

	public static void Scene(string name, Action build)
	{
		Engine.RegisterScene(name, () =>
		{
			Console.WriteLine("[scene] " + name);
			All.RemoveAll(g => g == null);
			popups.RemoveAll(p => p == null);
			start = All.Count;
			build();
			FillAll();
		});
	}

	// Prefab builders: their objects are assets, kept out of the scene registry.
	public static void Prefab(string name, Func<GameObject> build)
	{
		Engine.RegisterPrefab(name, () => { asset = true; try { return build(); } finally { asset = false; } });
	}

	public static GameObject Go(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		if (!asset) All.Add(go);
		if (!active && Popup(name)) Cover(go);
		return go;
	}

	// Marks what takes the presses under it while shown: a popup, or the fade's image.
	public static void Cover(GameObject go) => popups.Add(Add<PopupLayer>(go));

	static bool Popup(string name) { string n = name.ToLowerInvariant(); return n.Contains("popup") || n.Contains("panel"); }

	// Presses a button unless an open cover that is not its own takes the press, as Unity's raycast would: the cover the game showed last
	// lies over the others, every cover over the buttons outside covers.
	public static bool Press(Button b)
	{
		int own = 0;
		for (Transform t = b.transform; t != null && own == 0; t = t.parent) own = t.GetComponent<PopupLayer>()?.order ?? 0;
		PopupLayer cover = popups.Where(p => p != null && p.gameObject.activeInHierarchy && p.order > own && !b.transform.IsChildOf(p.transform))
			.OrderBy(p => p.order).LastOrDefault();
		if (cover != null) Console.WriteLine("covered by popup " + cover.name + ": " + b.name);
		return cover == null && Engine.Click(b);
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component => Add<T>(Go(name, parent, active));

	public static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		return go != null ? go : All.FirstOrDefault(g => g != null && g.name == name);
	}

	static MemberInfo Member(Type t, string name)
	{
		for (; t != null; t = t.BaseType)
		{
			MemberInfo m = (MemberInfo)t.GetField(name, F | BindingFlags.DeclaredOnly) ?? t.GetProperty(name, F | BindingFlags.DeclaredOnly);
			if (m != null) return m;
		}
		throw new MissingMemberException(name);
	}

	public static T Get<T>(object target, string name)
	{
		MemberInfo m = Member(target.GetType(), name);
		return (T)(m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target));
	}

	public static object Set(object target, string name, object value)
	{
		MemberInfo m = Member(target.GetType(), name);
		Type t = m is FieldInfo fi ? fi.FieldType : ((PropertyInfo)m).PropertyType;
		value = Convert(value, t);
		if (m is FieldInfo f) f.SetValue(target, value); else ((PropertyInfo)m).SetValue(target, value);
		return target;
	}

	// GameObject → its component, sequences → typed array/list, numbers → field type.
	static object Convert(object v, Type t)
	{
		if (v == null || t.IsInstanceOfType(v)) return v;
		if (v is GameObject g && typeof(Component).IsAssignableFrom(t)) return g.GetComponent(t);
		if (v is Component c && t == typeof(GameObject)) return c.gameObject;
		if (v is IEnumerable e && !(v is string))
		{
			Type el = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			object[] items = e.Cast<object>().Select(x => Convert(x, el)).ToArray();
			Array a = Array.CreateInstance(el, items.Length);
			Array.Copy(items, a, items.Length);
			return t.IsArray ? a : Activator.CreateInstance(t, a);
		}
		return System.Convert.ChangeType(v, t);
	}

	public static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
	{
		GameObject go = Go(name, parent, active);
		Add<Image>(go);
		Button b = Add<Button>(go);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	static bool Serialized(FieldInfo f) =>
		!f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
		&& (f.IsPublic || f.GetCustomAttributes().Any(a => a.GetType().Name == "SerializeField"));

	static void FillAll()
	{
		for (int i = start; i < All.Count; i++)
			if (All[i] != null)
				foreach (Component c in All[i].GetComponents<Component>())
					if (c != null && c.GetType().Assembly == game) Fill(c, All[i]);
	}

	// Unassigned fields as the editor would leave them: "" strings, empty arrays/lists, new [Serializable] objects;
	// engine objects get a child named after the field (panels start hidden); game components link to one in the scene.
	public static void Fill(object target, GameObject owner)
	{
		for (Type t = target.GetType(); t != null && t.Assembly == game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(F | BindingFlags.DeclaredOnly))
			{
				if (!Serialized(f)) continue;
				object v = f.GetValue(target);
				if (v is UnityEngine.Object o ? o != null : v != null) continue;
				v = Default(f.FieldType, f.Name, owner);
				if (v != null) f.SetValue(target, v);
			}
	}

	static object Default(Type t, string name, GameObject owner)
	{
		if (t == typeof(string)) return "";
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		if (owner == null) return null;
		if (t == typeof(GameObject))
		{
			GameObject go = Go(name, owner);
			go.SetActive(!Popup(name)); // a panel no builder lays out starts hidden, a part of its owner: it takes no presses
			return go;
		}
		if (typeof(Component).IsAssignableFrom(t))
		{
			if (t.Assembly == game) return All.Where(g => g != null).Select(g => g.GetComponent(t)).FirstOrDefault(c => c != null);
			if (t.IsAbstract) return null;
			GameObject go = Go(name, owner);
			if (t == typeof(Button)) Add<Image>(go);
			return go.GetComponent(t) ?? go.AddComponent(t);
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
		{
			try { UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(t, true); o.name = name; return o; }
			catch (Exception) { return null; }
		}
		if (t.IsClass && t.Assembly == game && t.IsDefined(typeof(SerializableAttribute), false))
		{
			object o = Activator.CreateInstance(t, true);
			Fill(o, null);
			return o;
		}
		return null;
	}
}

// Stamps a cover each time it is shown, so the one shown last lies over the others.
public class PopupLayer : MonoBehaviour
{
	static int shown;
	public int order;
	void OnEnable() { order = ++shown; }
}
