// A plain stand-in of the parts of Unity's UI (UnityEngine.UI) that the game's scripts call. It is
// not the engine's UI: nothing is drawn.
using System;

namespace UnityEngine.UI
{
	public class Button : Component
	{
	}

	public class Text : Component
	{
		public string text = "";
	}

	public class InputField : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		// The alpha the image fades to; there is no renderer to draw the fade.
		public float alpha = 1;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			this.alpha = alpha;
		}
	}

	public class Toggle : Component
	{
		bool on = true;
		// The listeners a scene wires to the toggle.
		public event Action<bool> onValueChanged;

		// A new value calls the listeners, as a click does.
		public bool isOn
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged?.Invoke(value);
			}
		}
	}
}
