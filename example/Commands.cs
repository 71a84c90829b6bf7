// The example's typed commands, one a line: what a player (or a test) does to the running game. Everything is printed
// through Host, so a test can read the same lines the console shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Splits each line into a command word and its arguments, acts on the game through Host and the
/// scene objects, and reports mistakes as printed lines, so a script of commands keeps running past
/// a bad line.
/// </summary>
public class Commands
{
	/// <summary>
	/// These flags cover public and non-public instance members, so Overload can reach private
	/// handlers. Overload adds DeclaredOnly to search one class at a time.
	/// </summary>
	const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Only the quit command sets this, and Run returns its opposite.
	/// </summary>
	public bool Quit { get; private set; }

	/// <summary>
	/// Runs one command line; returns false once the line was quit.
	/// </summary>
	public bool Run(string line)
	{
		// A null separator array splits on any whitespace, and empty entries are dropped, so runs
		// of spaces or tabs don't produce empty arguments.
		string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines do nothing, and so do lines whose first word starts with #, so a command
		// file can carry comments.
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		// Only CommandException is caught here; any other exception thrown by a command leaves Run
		// and reaches its caller.
		try
		{
			Execute(words[0], words.Skip(1).ToArray());
		}
		catch (CommandException e)
		{
			Host.Print("bad command: " + e.Message);
		}
		return !Quit;
	}

	void Execute(string command, string[] args)
	{
		switch (command)
		{
			// wait SECONDS hands the whole time to Host.Run, while the other input commands below
			// step their own frames.
			case "wait":
				Count(args, 1, 1);
				Host.Run(Number(args[0]));
				break;
			case "send":
				Count(args, 2, int.MaxValue);
				// The path is passed twice: once resolved to an object, and once as text for the
				// error message.
				Send(Find(args[0]), args[0], args[1], args.Skip(2).ToArray());
				// One frame after the call lets the game react before the next command is read.
				Host.Step();
				break;
			case "toggle":
				Count(args, 1, 1);
				Toggle toggle = Find(args[0]).GetComponent<Toggle>();
				if (toggle == null)
				{
					throw new CommandException("no Toggle on " + args[0]);
				}
				// A non-interactable toggle is left unchanged, but a frame is stepped either way.
				if (toggle.IsInteractable())
				{
					toggle.isOn = !toggle.isOn;
				}
				Host.Step();
				break;
			case "key":
				Count(args, 1, 1);
				// Key turns the name into a KeyCode, and the press is followed by one frame so the
				// game can read it.
				Host.PressKey(Key(args[0]));
				Host.Step();
				break;
			case "tap":
				Count(args, 2, 2);
				// tap X Y is a hold of zero seconds, so Began and Ended arrive in consecutive
				// frames.
				Tap(new Vector2(Number(args[0]), Number(args[1])), 0f);
				break;
			case "hold":
				Count(args, 3, 3);
				Tap(new Vector2(Number(args[0]), Number(args[1])), Number(args[2]));
				break;
			case "drag":
				// Points come in X Y pairs, and at least two points are needed. Four arguments
				// give one stretch and six give two; an odd count is refused.
				if (args.Length < 4 || args.Length % 2 != 0)
				{
					throw new CommandException("drag takes X1 Y1 X2 Y2 [X Y ...]");
				}
				Drag(Enumerable.Range(0, args.Length / 2).Select(i => new Vector2(Number(args[2 * i]), Number(args[2 * i + 1]))).ToList());
				break;
			case "show":
				Count(args, 0, 1);
				// With no argument, target stays null and every root is listed.
				GameObject target = args.Length == 1 ? Find(args[0]) : null;
				if (target != null && !target.activeInHierarchy)
				{
					Host.Print(args[0] + " is inactive");
				}
				else if (target != null)
				{
					Show(target.transform, 0);
				}
				else
				{
					// Roots are the transforms with no parent, and Show itself skips any inactive
					// one.
					foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
					{
						Show(root, 0);
					}
				}
				break;
			case "quit":
				Count(args, 0, 0);
				Quit = true;
				break;
			default:
				throw new CommandException("unknown command " + command);
		}
	}

	/// <summary>
	/// The object at a path from a root ("Canvas/MainScreen/SettingBtn"), inactive ones included, or null.
	/// </summary>
	public static GameObject FindPath(string path)
	{
		// Leading and trailing slashes are trimmed, so "/Canvas/" and "Canvas" name the same root.
		string[] parts = path.Trim('/').Split('/');
		// The longest prefix is tried first with GameObject.Find, which finds only active objects,
		// and the remainder is then looked up with Transform.Find, which also finds inactive
		// children. For "Canvas/MainScreen/blackBg" with blackBg inactive, i=3 fails, i=2 finds
		// Canvas/MainScreen, and "blackBg" is found under it.
		for (int i = parts.Length; i >= 1; i--)
		{
			GameObject found = GameObject.Find("/" + string.Join("/", parts, 0, i));
			if (found == null)
			{
				continue;
			}
			if (i == parts.Length)
			{
				return found;
			}
			Transform rest = found.transform.Find(string.Join("/", parts, i, parts.Length - i));
			// Once an active prefix is found, a missing remainder returns null instead of trying a
			// shorter prefix.
			return rest == null ? null : rest.gameObject;
		}
		return null;
	}

	/// <summary>
	/// The object's rect on the screen: left, bottom, width, height in pixels, the way touches are given.
	/// </summary>
	public static Rect ScreenRect(RectTransform rect)
	{
		// Both corners of the local rect go to world space and then through the main camera to
		// pixels. Min and Abs keep the width and height positive even when a flip or rotation
		// swaps which corner lands lower-left.
		Rect r = rect.rect;
		Vector3 a = Camera.main.WorldToScreenPoint(rect.TransformPoint(new Vector3(r.xMin, r.yMin, 0)));
		Vector3 b = Camera.main.WorldToScreenPoint(rect.TransformPoint(new Vector3(r.xMax, r.yMax, 0)));
		return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
	}

	static GameObject Find(string path)
	{
		GameObject found = FindPath(path);
		if (found == null)
		{
			throw new CommandException("no object " + path);
		}
		return found;
	}

	/// <summary>
	/// Throws unless min ≤ args.Length ≤ max; send passes int.MaxValue to leave the count open
	/// above.
	/// </summary>
	static void Count(string[] args, int min, int max)
	{
		if (args.Length < min || args.Length > max)
		{
			throw new CommandException("wrong number of arguments");
		}
	}

	static float Number(string word)
	{
		// Invariant culture makes "1.5" read the same on any system locale, and NumberStyles.Float
		// accepts a sign and an exponent.
		if (!float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
		{
			throw new CommandException("not a number: " + word);
		}
		return value;
	}

	static KeyCode Key(string name)
	{
		// A lone digit names the number-row key, so "5" becomes "Alpha5".
		if (name.Length == 1 && char.IsDigit(name[0]))
		{
			name = "Alpha" + name;
		}
		// Enum.TryParse also accepts numbers and comma lists. The first-character digit test
		// refuses numeric names such as "12", and IsDefined refuses values that no single KeyCode
		// has. Case is ignored, so "space" works.
		if (!Enum.TryParse(name, true, out KeyCode key) || !Enum.IsDefined(typeof(KeyCode), key) || char.IsDigit(name[0]))
		{
			throw new CommandException("no key " + name);
		}
		return key;
	}

	// Calls the method on every script of the object that has it, as a wired call or SendMessage would.
	static void Send(GameObject target, string path, string method, string[] words)
	{
		// called is set before Invoke, so a method that throws still counts and no "no method"
		// error follows.
		bool called = false;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			// Each script picks its own overload, so scripts on one object may run different
			// methods for the same line.
			MethodInfo m = Overload(script.GetType(), method, words.Length);
			if (m == null)
			{
				continue;
			}
			ParameterInfo[] ps = m.GetParameters();
			// Words fill the parameters in order. Parameters past the last word get their declared
			// default value, which Overload only allows where one exists.
			object[] values = ps.Select((p, i) => i < words.Length ? Argument(words[i], p.ParameterType) : p.DefaultValue).ToArray();
			called = true;
			object result = null;
			try
			{
				// An exception inside the method is unwrapped and logged, and the loop goes on to
				// the next script.
				result = m.Invoke(script, values);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			// A method that returns IEnumerator is started as a coroutine on its own script.
			if (result is IEnumerator routine)
			{
				script.StartCoroutine(routine);
			}
		}
		if (!called)
		{
			throw new CommandException("no method " + method + " taking " + words.Length + " arguments on " + path);
		}
	}

	static MethodInfo Overload(Type type, string name, int count)
	{
		// The search goes one class at a time, from the script's own type up to but not including
		// MonoBehaviour, so Unity's own methods are never matched. A derived class's method also
		// hides a base one of the same name, even when the base one fits better.
		for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			MethodInfo m = t.GetMethods(Instance | BindingFlags.DeclaredOnly)
				.Where(x => x.Name == name && !x.IsGenericMethodDefinition)
				.Where(x => x.GetParameters().Length >= count && x.GetParameters().Count(p => !p.IsOptional) <= count)
				.OrderBy(x => x.GetParameters().Length)
				.FirstOrDefault();
			if (m != null)
			{
				return m;
			}
		}
		return null;
	}

	// A number, a word, null, or @PATH for that object, its transform or its component of the parameter's type.
	static object Argument(string word, Type type)
	{
		if (word.StartsWith("@"))
		{
			GameObject g = Find(word.Substring(1));
			// This covers GameObject itself and its base types, such as object and
			// UnityEngine.Object.
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				return g;
			}
			// Any component type, Transform included, is taken from the object itself; a missing
			// one is an error, not null.
			if (typeof(Component).IsAssignableFrom(type))
			{
				Component c = g.GetComponent(type);
				if (c == null)
				{
					throw new CommandException("no " + type.Name + " on " + word.Substring(1));
				}
				return c;
			}
			throw new CommandException("an object can't be a " + type.Name);
		}
		// The word null becomes null only for reference types. For a value type it falls through
		// and is read as that type reads words.
		if (word == "null" && !type.IsValueType)
		{
			return null;
		}
		// String and object parameters get the word as typed.
		if (type == typeof(string) || type == typeof(object))
		{
			return word;
		}
		if (type == typeof(bool))
		{
			// Only lower-case true and false, or 1 and 0, are accepted.
			if (word == "true" || word == "1")
			{
				return true;
			}
			if (word == "false" || word == "0")
			{
				return false;
			}
			throw new CommandException("not a bool: " + word);
		}
		if (type.IsEnum)
		{
			// Enum names are matched without regard to case.
			if (!Enum.TryParse(type, word, true, out object value))
			{
				throw new CommandException("no " + type.Name + " " + word);
			}
			return value;
		}
		if (type.IsPrimitive || type == typeof(decimal))
		{
			// Every primitive and decimal is read as a float and then converted, so "2.6" for an
			// int gives 3, since Convert rounds to nearest.
			return Convert.ChangeType(Number(word), type, CultureInfo.InvariantCulture);
		}
		throw new CommandException("can't pass a " + type.Name);
	}

	// A touch held for the given time: began, held still, ended; each phase is read by the game in a frame of its own.
	static void Tap(Vector2 point, float seconds)
	{
		Host.Touch(TouchPhase.Began, point);
		Host.Step();
		// Stationary frames are added while i frames still fall short of the hold. The 1e-4 margin
		// stops float error from adding a frame when the hold is an exact multiple of the frame
		// time. With a frame time of 0.1 and a hold of 0.3, i=1 and i=2 pass and i=3 does not,
		// giving two Stationary frames between Began and Ended.
		for (int i = 1; i * Host.FrameTime < seconds - 1e-4f; i++)
		{
			Host.Touch(TouchPhase.Stationary, point);
			Host.Step();
		}
		Host.Touch(TouchPhase.Ended, point);
		Host.Step();
	}

	// A touch through each point in turn, moving at most 25 pixels a frame (and over at least two frames a stretch).
	static void Drag(List<Vector2> points)
	{
		Host.Touch(TouchPhase.Began, points[0]);
		Host.Step();
		for (int i = 1; i < points.Count; i++)
		{
			Vector2 from = points[i - 1], to = points[i];
			// A stretch of 60 pixels takes ceil(60/25)=3 frames of 20 pixels each. A stretch of 10
			// pixels still takes 2 frames of 5.
			int frames = Math.Max(2, (int)Math.Ceiling(Vector2.Distance(from, to) / 25f));
			for (int f = 1; f <= frames; f++)
			{
				// f starts at 1, so the starting point isn't repeated, and f=frames lands exactly
				// on the next point, where the following stretch starts.
				Host.Touch(TouchPhase.Moved, Vector2.Lerp(from, to, (float)f / frames));
				Host.Step();
			}
		}
		// Ended comes at the final point in a frame of its own, after the last Moved.
		Host.Touch(TouchPhase.Ended, points[points.Count - 1]);
		Host.Step();
	}

	static void Show(Transform t, int depth)
	{
		// An inactive object is left out together with its whole subtree.
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		// Each level of nesting adds two spaces of indent.
		Host.Print(new string(' ', 2 * depth) + Describe(t.gameObject));
		foreach (Transform child in t)
		{
			Show(child, depth + 1);
		}
	}

	// name [x,y,w,h] "text" sprite=... fill=... color=r,g,b,a hidden toggle=on disabled trigger=... spine=... (scripts). A sprite is named unless it is
	// the blank placeholder of an Image's own art (named "sprite" after the field).
	static string Describe(GameObject g)
	{
		List<string> parts = new List<string> { g.name };
		// Only objects under a Canvas get a screen rect, and the cast assumes such an object has a
		// RectTransform.
		if (g.GetComponentInParent<Canvas>() != null)
		{
			Rect r = ScreenRect((RectTransform)g.transform);
			parts.Add("[" + Round(r.x) + "," + Round(r.y) + "," + Round(r.width) + "," + Round(r.height) + "]");
		}
		Text text = g.GetComponent<Text>();
		if (text != null)
		{
			parts.Add("\"" + text.text + "\"");
		}
		Image image = g.GetComponent<Image>();
		if (image != null && image.sprite != null && image.sprite.name != "sprite")
		{
			parts.Add("sprite=" + image.sprite.name);
		}
		// Fill and color are shown only when they differ from their defaults of full and white,
		// which keeps lines short.
		if (image != null && image.fillAmount < 1f)
		{
			parts.Add("fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
		}
		if (image != null && image.color != Color.white)
		{
			Color c = image.color;
			parts.Add("color=" + string.Join(",", new[] { c.r, c.g, c.b, c.a }.Select(v => v.ToString("0.##", CultureInfo.InvariantCulture))));
		}
		if (image != null && !image.enabled)
		{
			parts.Add("hidden");
		}
		Toggle toggle = g.GetComponent<Toggle>();
		if (toggle != null)
		{
			parts.Add("toggle=" + (toggle.isOn ? "on" : "off"));
		}
		Selectable selectable = g.GetComponent<Selectable>();
		if (selectable != null && !selectable.IsInteractable())
		{
			parts.Add("disabled");
		}
		Animator animator = g.GetComponent<Animator>();
		if (animator != null && animator.LastTrigger != null)
		{
			parts.Add("trigger=" + animator.LastTrigger);
		}
		SkeletonAnimation skeleton = g.GetComponent<SkeletonAnimation>();
		if (skeleton != null)
		{
			parts.Add("spine=" + skeleton.state);
		}
		// Components from the assembly that defines MonoBehaviour are left out, except Button and
		// Slider; every other script is listed by its type name.
		string[] scripts = g.GetComponents<MonoBehaviour>()
			.Where(c => c.GetType().Assembly != typeof(MonoBehaviour).Assembly || c is Button || c is Slider)
			.Select(c => c.GetType().Name).ToArray();
		if (scripts.Length > 0)
		{
			parts.Add("(" + string.Join(", ", scripts) + ")");
		}
		return string.Join(" ", parts);
	}

	static string Round(float v)
	{
		// Math.Round rounds halves to even, so 2.5 prints as 2 and 3.5 prints as 4.
		return ((int)Math.Round(v)).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// This is the only exception Run catches and prints; its message is what follows "bad command:
	/// ".
	/// </summary>
	class CommandException : Exception
	{
		public CommandException(string message) : base(message)
		{
		}
	}
}
