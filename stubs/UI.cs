// Stand-in for the Unity engine's UI widgets and events: they hold their values and call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private Action mListeners;

		public void AddListener(Action aListener)
		{
			mListeners += aListener;
		}

		public void Invoke()
		{
			mListeners?.Invoke();
		}
	}

	public class UnityEvent<T0>
	{
		private Action<T0> mListeners;

		public void AddListener(Action<T0> aListener)
		{
			mListeners += aListener;
		}

		public void Invoke(T0 aValue)
		{
			mListeners?.Invoke(aValue);
		}
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Component
	{
		public Texture texture;
		public Rect uvRect;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Dropdown : Component
	{
		public class OptionData
		{
			public string text;
		}

		public List<OptionData> options = new List<OptionData>();
		public UnityEvent<int> onValueChanged = new UnityEvent<int>();

		// Redraws the caption, and nothing is drawn here.
		public void RefreshShownValue()
		{
		}
	}
}
