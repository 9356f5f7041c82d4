// The start: loads a scene (Menu when none is named) and reads commands, one a line, until the input ends or the game quits.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		Runner.Start(args.Length > 0 ? args[0] : "Menu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Runner.Do(line))
				break;
		}
	}
}
