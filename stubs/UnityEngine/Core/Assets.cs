// Stand-in for Unity's asset types (ScriptableObject, TextAsset, Texture2D with real pixels, Sprite, AudioClip), written for this project.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
		public override string ToString() { return text; }
	}

	public enum TextureFormat
	{
		RGBA32 = 4
	}

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			Array.Fill(pixels, new Color(1f, 1f, 1f, 1f));
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors) { Array.Copy(colors, pixels, pixels.Length); }
		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(colors, j * blockWidth, pixels, (y + j) * width + x, blockWidth);
		}
		/// <summary>
		/// Apply does nothing here because the pixels live only in this array; Unity uploads them
		/// to the GPU.
		/// </summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }
		internal bool blank;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// The pivot is dropped, while Unity keeps it in Sprite.pivot.
			return new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Every clip lasts 1 s here; Unity reports the clip's real length.
		/// </summary>
		public float length { get; } = 1f;
	}
}
