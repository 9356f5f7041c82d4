// The commands of the start: `wait <seconds>` runs frames; `<GameObject> <Method> [argument]` is a player's tap
// or a native plug-in's message, sent to the scripts of that active GameObject.
using System;
using System.Globalization;
using UnityEngine;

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
		GameObject target = Engine.Find(words[0]);
		if (target == null)
			Console.WriteLine("No active GameObject named " + words[0]);
		else if (words.Length < 2 || !Engine.Send(target, words[1], words.Length > 2 ? words[2] : null))
			Console.WriteLine(words[0] + " has no public method " + (words.Length < 2 ? "named" : words[1]) + (words.Length > 2 ? " taking " + words[2] : ""));
		return !Engine.quit;
	}
}
