// Stand-in for Unity's Time, Random, Debug, Application and Screen, written for this project: driven by Host, printed through Host.Print.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Equals time, as this stub has no timeScale.
		/// </summary>
		public static float unscaledTime { get { return time; } }

		internal static void Advance()
		{
			deltaTime = Host.FrameTime;
			Engine.now += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = 0f;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 and reseeded from Host.Seed on Reset, so runs repeat; Unity seeds randomly
		/// at startup.
		/// </summary>
		static System.Random rng = new System.Random(0);

		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }

		internal static void Reset() { rng = new System.Random(Host.Seed); }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Host.Print("warning: " + message); }
		public static void LogError(object message) { Host.Print("error: " + message); }
		public static void LogException(Exception e)
		{
			Host.Print("exception: " + e.GetType().Name + ": " + e.Message);
			if (Environment.GetEnvironmentVariable("STANDIN_STACK") == "1")
				Console.Error.WriteLine(e);
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static string persistentDataPath { get { return Host.PersistentDataPath; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return Host.Internet ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; } }
		/// <summary>
		/// Only prints the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("open " + url); }
	}

	public static class Screen
	{
		public static int width { get { return Host.ScreenWidth; } }
		public static int height { get { return Host.ScreenHeight; } }
	}
}
