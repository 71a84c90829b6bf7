// Stand-in for the Unity player itself, written for this project: the host API that runs frames, feeds input and prints.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		public static TextWriter Out = Console.Out;
		public static string ResourcesRoot = FindResources();
		/// <summary>
		/// The default is a folder under the system temp directory, while Unity's
		/// persistentDataPath is a folder set aside for the app on its device.
		/// </summary>
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-persistent");
		public static bool Internet = true;
		public static HashSet<string> InstalledPackages = new HashSet<string>();
		public static int Seed;
		public static int ScreenWidth = 1920, ScreenHeight = 1080;
		public static float FrameTime = 1f / 30f;

		public static void Print(string line) { Out.WriteLine(line); }

		static string FindResources()
		{
			string own = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(own))
				return own;
			for (DirectoryInfo d = new DirectoryInfo(Directory.GetCurrentDirectory()); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "Game.csproj")))
					return Path.Combine(d.FullName, "Resources");
			return own;
		}

		public static void Reset()
		{
			Engine.Clear();
			SceneManager.Reset();
			Input.Reset();
			Time.Reset();
			Resources.Reset();
			Random.Reset();
			PlayerPrefs.Load();
		}

		public static void RegisterScene(int buildIndex, string name, Action build) { SceneManager.Register(buildIndex, name, build); }

		public static void Step()
		{
			Engine.frame++;
			Time.Advance();
			Input.BeginFrame();
			SceneManager.RunPending();
			Engine.RunStarts();
			Engine.RunUpdates("Update");
			Engine.RunInvokes();
			Engine.RunCoroutines(false);
			Engine.RunUpdates("LateUpdate");
			Engine.RunCoroutines(true);
			Engine.RunDestroys();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++)
				Step();
		}

		public static void PressKey(KeyCode k) { Input.Press(k); }
		public static void Touch(TouchPhase phase, Vector2 screenPos) { Input.Feed(phase, screenPos); }

		public static void FillBlankArt(object component)
		{
			foreach (System.Reflection.FieldInfo f in Cloner.Fields(component.GetType()))
				if (f.GetValue(component) == null && Resources.IsArt(f.FieldType))
					f.SetValue(component, Resources.Blank(f.FieldType, f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name));
		}
	}
}
