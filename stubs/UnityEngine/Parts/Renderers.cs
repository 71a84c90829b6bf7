// Stand-in for Unity's renderers (Renderer, MeshRenderer, SpriteRenderer, LineRenderer, TextMesh), written for this project: sorting and line
// points are kept as state; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
	}

	public sealed class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}
}
