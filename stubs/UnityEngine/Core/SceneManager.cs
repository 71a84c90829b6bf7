// Stand-in for Unity's SceneManager, written for this project: scenes are builders registered by the host per build index.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
		static readonly List<(int index, AsyncOperation op)> pending = new List<(int, AsyncOperation)>();

		internal static void Register(int buildIndex, string name, Action build) { scenes[buildIndex] = (name, build); }

		/// <summary>
		/// Builds the scene at once, while Unity completes the load in the next frame.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.EndScene();
			scenes[sceneBuildIndex].build();
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation();
			pending.Add((sceneBuildIndex, op));
			return op;
		}

		internal static void RunPending()
		{
			foreach (var p in pending.ToArray())
			{
				pending.Remove(p);
				LoadScene(p.index);
				p.op.isDone = true;
			}
		}

		internal static void Reset()
		{
			scenes.Clear();
			pending.Clear();
		}
	}
}
