// Stand-in for UnityEngine.Events (UnityEvent/UnityAction) and UnityEngine.UI (Text, Image, Button, Toggle, InputField, ScrollRect, ...); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> calls = new List<Delegate>();
		public void RemoveAllListeners() => calls.Clear();
		internal void Add(Delegate d) { if (d != null) calls.Add(d); }
	}
	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => Add(call);
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}
	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public TextAnchor alignment { get; set; }
	}

	public class Image : MaskableGraphic
	{
		float _fill = 1;
		public Sprite sprite { get; set; }
		public float fillAmount { get => _fill; set => _fill = Mathf.Clamp01(value); }
	}

	public class Selectable : UIBehaviour
	{
		/// <summary>
		/// Always true and read-only here, unlike Unity, where interactable can be set and false
		/// blocks clicks.
		/// </summary>
		public bool interactable { get; } = true;
		public virtual bool IsInteractable() => interactable;
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool _on;
		public ToggleEvent onValueChanged { get; } = new ToggleEvent();
		public bool isOn
		{
			get => _on;
			set
			{
				if (_on == value) return;
				_on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		/// <summary>
		/// Read-only and always 0 here, unlike Unity's Scrollbar, whose value can be set between 0
		/// and 1.
		/// </summary>
		public float value { get; }
	}

	public class ScrollRect : UIBehaviour
	{
		public void StopMovement() { }
	}

	public class InputField : Selectable
	{
		string _text = "";
		public string text { get => _text; set => _text = value ?? ""; }
	}
}
