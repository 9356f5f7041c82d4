// The commands of the start: `wait <seconds>` runs frames; `<GameObject> <Method> [argument]` is a player's tap
// or a native plug-in's message, sent to the scripts of that active GameObject; `look <GameObject>` shows what the screen shows of it.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Runner
{
	public static void Start(string scene)
	{
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	// Returns false once the game has quit.
	public static bool Do(string line)
	{
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return !Engine.quit;
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
		{
			Engine.Run(seconds);
			return !Engine.quit;
		}
		if (words[0] == "look" && words.Length > 1)
		{
			Look(line.Trim().Substring(4).Trim());
			return !Engine.quit;
		}
		GameObject target = Engine.Find(words[0]);
		if (target == null)
			Console.WriteLine("No active GameObject named " + words[0]);
		else if (words.Length < 2 || !Engine.Send(target, words[1], words.Length > 2 ? words[2] : null))
			Console.WriteLine(words[0] + " has no public method " + (words.Length < 2 ? "named" : words[1]) + (words.Length > 2 ? " taking " + words[2] : ""));
		return !Engine.quit;
	}

	// One line: the object's position, rotation and scale and, where it has an Image, its sprite, whether it is shown, its alpha and fill.
	static void Look(string name)
	{
		GameObject go = Engine.Find(name);
		if (go == null)
		{
			Console.WriteLine("No active GameObject named " + name);
			return;
		}
		Transform t = go.transform;
		string seen = name + ": position " + Show(t.position) + ", rotation " + Show(t.eulerAngles) + ", scale " + Show(t.localScale);
		Image image = go.GetComponent<Image>();
		if (image != null)
			seen += "; image " + (image.sprite ? image.sprite.name : "none") + (image.enabled ? ", shown" : ", hidden") + ", alpha " + Show(image.color.a) + ", fill " + Show(image.fillAmount);
		Console.WriteLine(seen);
	}

	static string Show(Vector3 v)
	{
		return "(" + Show(v.x) + ", " + Show(v.y) + ", " + Show(v.z) + ")";
	}

	static string Show(float f)
	{
		return (Math.Round(f, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
	}
}
