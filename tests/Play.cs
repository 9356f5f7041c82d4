// Plays the start's scenes in this process as host/ does: from a fresh state, with a PlayerPrefs file of the test's own,
// typed commands, and the console's lines kept for the test to read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because each Play replaces Console.Out and resets shared statics.
/// </summary>
public sealed class Play : IDisposable
{
	readonly StringWriter mw_output = new StringWriter();
	/// <summary>
	/// Field initializers run before the constructor body, so this captures the console before
	/// SetOut replaces it. Dispose puts it back.
	/// </summary>
	readonly TextWriter mw_console = Console.Out;
	/// <summary>
	/// A new Guid per Play keeps each test's prefs file apart.
	/// </summary>
	readonly string ms_prefs = Path.Combine(Path.GetTempPath(), "magicjack-" + Guid.NewGuid() + ".txt");

	// prefs: PlayerPrefs lines, "key\tvalue".
	public Play(string scene, params string[] prefs)
	{
		// Statics are reset before the prefs file is written and the scene starts.
		Fresh();
		File.WriteAllLines(ms_prefs, prefs);
		Environment.SetEnvironmentVariable("MAGICJACK_PREFS", ms_prefs);
		Console.SetOut(mw_output);
		Runner.Start(scene);
	}

	// Runs the commands and returns what they printed.
	public string Do(params string[] commands)
	{
		// Do returns only the text its own commands printed, starting at this offset.
		int start = mw_output.GetStringBuilder().Length;
		foreach (string command in commands)
			Runner.Do(command);
		return mw_output.ToString().Substring(start);
	}

	public string Output
	{
		get { return mw_output.ToString(); }
	}

	public T Get<T>(string name) where T : class
	{
		GameObject go = Engine.Find(name);
		// A missing object fails with its name instead of a NullReferenceException.
		Assert.True(go != null, "no active GameObject named " + name);
		return go.GetComponent<T>();
	}

	public void Dispose()
	{
		Console.SetOut(mw_console);
		File.Delete(ms_prefs);
	}

	static List<KeyValuePair<FieldInfo, object>> ml_initial;

	// Every static of the engine, the plug-ins' stand-ins, the game and the start as a new process has them:
	// read before the first test plays, set back before each; collections are copied.
	static void Fresh()
	{
		// The snapshot is taken only once, at the first Play, before any test has changed a
		// static.
		if (ml_initial == null)
		{
			ml_initial = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(GameManager).Assembly, typeof(Runner).Assembly })
			{
				foreach (Type type in assembly.GetTypes())
				{
					// The static fields of an open generic type can't be read with GetValue, so
					// those types are skipped.
					if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute)))
						continue;
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Const and readonly fields are skipped because SetValue can't set them.
						if (!field.IsLiteral && !field.IsInitOnly)
							ml_initial.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> initial in ml_initial)
		{
			object value = initial.Value;
			// Each test gets a copy of a collection, so its changes never reach the snapshot.
			// Arrays have no constructor that copies a collection, so they are set back as the
			// same instance.
			if (value is ICollection && !(value is Array))
				value = Activator.CreateInstance(value.GetType(), value);
			initial.Key.SetValue(null, value);
		}
	}
}
