// Stand-in for Unity's Camera and RectTransformUtility, written for this project: the screen covers the main canvas' rect, so screen
// pixels map to world units through the main canvas' transform (an overlay canvas at (W/2, H/2) with scale 1 makes world == pixels).
using System.Linq;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		static Camera fallback;

		public static Camera main
		{
			get
			{
				return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? (fallback ??= new Camera());
			}
		}

		// The first active root Canvas; null when there is none (then world == screen pixels).
		internal static RectTransform MainCanvas()
		{
			Canvas c = FindObjectsOfType<Canvas>().FirstOrDefault(c => c.isRootCanvas);
			return c == null ? null : (RectTransform)c.transform;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			RectTransform s = MainCanvas();
			if (s == null)
				return position;
			Rect r = s.rect;
			Vector3 w = s.TransformPoint(new Vector3(r.xMin + position.x / UnityEngine.Screen.width * r.width, r.yMin + position.y / UnityEngine.Screen.height * r.height, 0f));
			return new Vector3(w.x, w.y, w.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			RectTransform s = MainCanvas();
			if (s == null)
				return position;
			Rect r = s.rect;
			Vector3 l = s.InverseTransformPoint(new Vector3(position.x, position.y, s.position.z));
			return new Vector3((l.x - r.xMin) / r.width * UnityEngine.Screen.width, (l.y - r.yMin) / r.height * UnityEngine.Screen.height, position.z - s.position.z);
		}
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = WorldToLocal(rect, Camera.main.ScreenToWorldPoint(screenPoint));
			return true;
		}

		// A world point (at the rect's depth) in the rect's local space; the EventSystem converts a pointer once per frame.
		internal static Vector2 WorldToLocal(RectTransform rect, Vector3 world)
		{
			return rect.InverseTransformPoint(new Vector3(world.x, world.y, rect.position.z));
		}
	}
}
