// Stand-in for Unity's UI (UnityEngine.UI) and UnityEngine.Events: the components hold what the
// scripts set (text, colour, sprite, values, listeners); nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public int ListenerCount { get { return listeners.Count; } }
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}

	public class Scrollbar : Selectable
	{
		/// <summary>
		/// Unlike Unity's Scrollbar, which clamps value to 0..1 and raises onValueChanged, this
		/// stub keeps any float as set.
		/// </summary>
		public float value { get; set; }
	}

	public class Slider : Selectable
	{
		float v;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public bool wholeNumbers { get; set; }
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		/// Changing it calls onValueChanged, as in Unity.
		public float value
		{
			get { return v; }
			set { float old = v; v = System.Math.Max(minValue, System.Math.Min(maxValue, wholeNumbers ? (float)System.Math.Round(value) : value)); if (v != old) onValueChanged.Invoke(v); }
		}
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text { get; set; }
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public class DropdownEvent : UnityEvent<int> { }
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		int v;
		/// Changing it refreshes the caption (the template's child "Label"), as Unity's RefreshShownValue does, and calls onValueChanged.
		public int value
		{
			get { return v; }
			// Unlike Unity's Dropdown, which clamps a new value to the option range, this stub
			// keeps any index. An index past the options leaves the caption unchanged but still
			// raises onValueChanged.
			set { if (v == value) return; v = value; Transform label = transform.children.Find(c => c.gameObject.name == "Label" && !c.destroyed); if (label != null && v < options.Count) label.gameObject.GetComponent<Text>().text = options[v].text; onValueChanged.Invoke(v); }
		}
	}
}
