// The start: sets up the host from the command line, loads the loading screen (which loads the main scene), then
// reads commands from standard input, one a line, until quit or the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Reads the options, prepares Host, boots the scenes and then feeds standard input to Commands
/// line by line.
/// </summary>
public static class Program
{
	const string Usage = "usage: Example [--persistent DIR] [--offline] [--installed pkg1,pkg2] [--seed N] [--screen WxH]";

	public static int Main(string[] args)
	{
		// Without --persistent, the same folder under the system temp path is used on every run,
		// so saved data carries over between runs.
		string persistent = Path.Combine(Path.GetTempPath(), "shapes-colors-persistent");
		try
		{
			for (int i = 0; i < args.Length; i++)
			{
				// Options may come in any order, and a later repeat overrides an earlier one.
				switch (args[i])
				{
					case "--persistent":
						persistent = Value(args, ref i);
						break;
					case "--offline":
						Host.Internet = false;
						break;
					case "--installed":
						// Names are split on commas, trimmed, and empty ones dropped, so "a, b,,"
						// gives a and b.
						Host.InstalledPackages = new HashSet<string>(Value(args, ref i).Split(',').Select(p => p.Trim()).Where(p => p.Length > 0));
						break;
					case "--seed":
						Host.Seed = int.Parse(Value(args, ref i), CultureInfo.InvariantCulture);
						break;
					case "--screen":
						// Lower-casing lets "1280X720" work. A value without an x leaves size with
						// one element, so size[1] throws IndexOutOfRangeException, which is caught
						// below as a usage error.
						string[] size = Value(args, ref i).ToLowerInvariant().Split('x');
						Host.ScreenWidth = int.Parse(size[0], CultureInfo.InvariantCulture);
						Host.ScreenHeight = int.Parse(size[1], CultureInfo.InvariantCulture);
						break;
					default:
						throw new FormatException(args[i]);
				}
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
		{
			// Bad options print the usage to standard error and exit with code 2 before anything
			// is created.
			Console.Error.WriteLine(Usage);
			return 2;
		}

		// The folder is created if it is missing, and Host gets its full path, before Host.Reset
		// and the scene boot run.
		Directory.CreateDirectory(persistent);
		Host.PersistentDataPath = Path.GetFullPath(persistent);
		Host.Reset();
		Scenes.Boot();

		Commands commands = new Commands();
		string line;
		// The loop stops at end of input or when Run reports quit; all the work happens in the
		// condition.
		while ((line = Console.In.ReadLine()) != null && commands.Run(line))
		{
		}
		// Host.Out is flushed so that anything still buffered is written before exit.
		Host.Out.Flush();
		return 0;
	}

	static string Value(string[] args, ref int i)
	{
		if (i + 1 >= args.Length)
		{
			throw new FormatException(args[i]);
		}
		return args[++i];
	}
}
