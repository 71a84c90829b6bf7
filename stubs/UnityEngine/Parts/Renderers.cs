// Stand-in for Unity's renderers (Renderer, MeshRenderer, SpriteRenderer, LineRenderer, TextMesh), written for this project: sorting and line
// points are kept as state; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public int positionCount
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}
}
