// Stand-in for Unity's UI (UnityEngine.UI): a Text prints `name: value` when its text changes, which is what the screen would show.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		float mf_fillAmount = 1;

		public float fillAmount
		{
			get { return mf_fillAmount; }
			set { mf_fillAmount = Math.Clamp(value, 0, 1); }
		}
	}

	public class Text : Behaviour
	{
		string ms_text = "";

		public string text
		{
			get { return ms_text; }
			set
			{
				// A null text is kept as null here; Unity's Text stores an empty string instead.
				if (value == ms_text)
					return;
				ms_text = value;
				Console.WriteLine(name + ": " + value);
			}
		}
	}
}
