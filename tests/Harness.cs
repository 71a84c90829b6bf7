// Starts the game as the start program does (fresh persistent folder, host options, the loading screen and the main
// scene) and drives it with the start's own commands, collecting what it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Harness
{
	// Taps the Next button a finished level brings in (trace shapes has its own, further right).
	public const string Next = "tap 1720 265";

	// The game's static numbers, flags and texts as a new process has them: each start puts them back, since one test
	// process runs many games.
	static readonly List<(FieldInfo field, object value)> statics = typeof(MainScreen).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)))
		.Select(f => (f, f.GetValue(null))).ToList();

	readonly StringWriter output = new StringWriter();
	readonly Commands commands = new Commands();
	public readonly string Persistent;

	Harness(string persistent)
	{
		Persistent = persistent;
	}

	// A new game, as a new process: the game's statics as they start, a new persistent folder unless one is given (a
	// restart), options set before the boot.
	public static Harness Start(string persistent = null, Action<Harness> before = null, bool internet = true, int seed = 1,
		int width = 1920, int height = 1080, params string[] installed)
	{
		foreach ((FieldInfo field, object value) in statics)
		{
			field.SetValue(null, value);
		}
		Harness game = new Harness(persistent ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Directory.CreateDirectory(game.Persistent);
		Host.Out = game.output;
		Host.PersistentDataPath = game.Persistent;
		Host.Internet = internet;
		Host.Seed = seed;
		Host.ScreenWidth = width;
		Host.ScreenHeight = height;
		Host.InstalledPackages = new HashSet<string>(installed);
		Host.Reset();
		before?.Invoke(game);
		Scenes.Boot();
		return game;
	}

	// Runs the start's commands, one a line, and returns what they printed.
	public string Do(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			commands.Run(line);
		}
		return output.ToString().Substring(from);
	}

	public string Output => output.ToString();

	public static GameObject Find(string path) => Commands.FindPath(path);

	public static bool Shown(string path) => Find(path) != null && Find(path).activeInHierarchy;

	// The middle of the object's rect on the screen (moved dx to the right), rounded, as "x y" for a touch.
	public static string Centre(Transform t, float dx = 0)
	{
		Vector2 c = Commands.ScreenRect((RectTransform)t).center;
		return (int)Math.Round(c.x + dx) + " " + (int)Math.Round(c.y);
	}

	// Touches the middle of the object, which must be shown (held for the seconds given); returns what it printed.
	public string Tap(string path, float seconds = 0f)
	{
		Assert.True(Shown(path), path + " is not shown");
		return Do("hold " + Centre(Find(path).transform) + " " + seconds, "wait 0.7");
	}

	public Harness Restart() => Start(Persistent);
}
