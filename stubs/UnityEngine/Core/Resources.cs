// Stand-in for Unity's Resources, written for this project: views (.prefab), data assets (.asset), text (null when missing),
// and blank placeholders for missing art and effect prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			if (cache.TryGetValue((path.ToLowerInvariant(), type), out Object hit) && hit != null)
				return hit;
			return cache[(path.ToLowerInvariant(), type)] = Find(path, type);
		}

		static Object Find(string path, Type type)
		{
			string last = Path.GetFileName(path);
			bool any = type == typeof(Object);
			if ((any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File(path, ".prefab") is string prefab)
			{
				if (!cache.TryGetValue((path.ToLowerInvariant(), typeof(GameObject)), out Object view) || view == null)
					cache[(path.ToLowerInvariant(), typeof(GameObject))] = view = ViewLoader.LoadView(prefab, last);
				return typeof(Component).IsAssignableFrom(type) ? ((GameObject)view).GetComponent(type) : view;
			}
			if ((any || typeof(ScriptableObject).IsAssignableFrom(type)) && File(path, ".asset") is string asset)
				return ViewLoader.LoadAsset(asset, last);
			foreach (string ext in new[] { ".xml", ".txt" })
				if ((any || type == typeof(TextAsset)) && File(path, ext) is string text)
					return new TextAsset(System.IO.File.ReadAllText(text)) { name = last };
			// Only text and data assets come back null when missing; any other type gets a blank
			// placeholder, whereas Unity's Resources.Load returns null for any path it cannot
			// find.
			if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type))
				return null;
			return Blank(any ? typeof(GameObject) : type, last);
		}

		static string File(string path, string ext)
		{
			string at = Directory.Exists(Host.ResourcesRoot) ? Host.ResourcesRoot : null;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length && at != null; i++)
			{
				string want = i == parts.Length - 1 ? parts[i] + ext : parts[i];
				string[] entries = i == parts.Length - 1 ? Directory.GetFiles(at) : Directory.GetDirectories(at);
				at = entries.FirstOrDefault(e => Path.GetFileName(e) == want) ?? entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), want, StringComparison.OrdinalIgnoreCase));
			}
			return at;
		}

		internal static bool IsArt(Type t) { return t == typeof(AudioClip) || t == typeof(Sprite) || t == typeof(Texture) || t == typeof(Texture2D); }

		internal static Object Blank(Type type, string name)
		{
			Object blank;
			if (type == typeof(Sprite))
			{
				Sprite sprite = Sprite.Create(new Texture2D(4, 4, TextureFormat.RGBA32, true), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f), 100f);
				sprite.blank = true;
				blank = sprite;
			}
			else if (type == typeof(Texture) || type == typeof(Texture2D))
				blank = new Texture2D(4, 4, TextureFormat.RGBA32, true);
			else if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Engine.Building++;
				GameObject g = new GameObject(name);
				Engine.Building--;
				blank = type == typeof(GameObject) || type == typeof(Component) ? g : g.AddComponent(type);
			}
			else
				blank = (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}

		internal static void Reset() { cache.Clear(); }
	}
}
