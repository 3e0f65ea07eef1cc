// Stand-in for Unity's UI package (UnityEngine.UI) and Canvas: only the members the app's scripts
// call, written from those callers. There is no layout or drawing here.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		/// <summary>
		/// Does nothing in this stub, whereas Unity's version brings every canvas's layout up to
		/// date.
		/// </summary>
		public static void ForceUpdateCanvases()
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic
	{
		private float fill = 1;

		public Sprite sprite { get; set; }

		/// <summary>
		/// Clamped to 0..1.
		/// </summary>
		public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0f, 1f); } }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;

		/// <summary>
		/// The Image on the same object.
		/// </summary>
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

		public class ButtonClickedEvent : UnityEvent
		{
		}
	}

	public class Dropdown : Selectable
	{
		private int selected;

		public List<OptionData> options { get; private set; } = new List<OptionData>();

		public DropdownEvent onValueChanged { get; private set; } = new DropdownEvent();

		/// <summary>
		/// A new value invokes onValueChanged.
		/// </summary>
		public int value
		{
			get { return selected; }
			set
			{
				if (selected != value)
				{
					selected = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		/// <summary>
		/// Empty here, whereas Unity's version updates the caption to show the selected option.
		/// </summary>
		public void RefreshShownValue()
		{
		}

		public class OptionData
		{
			public string text;

			public OptionData(string text)
			{
				this.text = text;
			}
		}

		public class DropdownEvent : UnityEvent<int>
		{
		}
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";

		public SubmitEvent onEndEdit { get; private set; } = new SubmitEvent();

		public class SubmitEvent : UnityEvent<string>
		{
		}
	}

	public class ScrollRect : Behaviour
	{
		public float verticalNormalizedPosition { get; set; }
	}

	public class Scrollbar : Selectable
	{
		public float size { get; set; }
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Empty here, whereas Unity's version rebuilds the layout under layoutRoot at once.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
		{
		}
	}
}
