// Stand-in for Unity's 2D physics queries (Physics2D.Raycast, RaycastHit2D, Box/Circle/Polygon colliders), written for this project:
// point hit-tests in world space through each collider's transform (position, rotation, lossyScale).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics2D
	{
		// The scripts cast with a zero direction, i.e. ask what is under a point: the hit is the collider there that is drawn
		// on top (higher canvas sortingOrder, then later in hierarchy order). Disabled colliders and those on the Ignore Raycast layer (2) are skipped.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			Collider2D best = null;
			(int, int[]) bestKey = default;
			foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
			{
				if (c.gameObject.layer == 2 || !c.enabled || !c.OverlapPoint(origin))
					continue;
				(int, int[]) key = DrawKey(c.transform);
				if (best == null || Compare(key, bestKey) > 0)
				{
					best = c;
					bestKey = key;
				}
			}
			return new RaycastHit2D { collider = best };
		}

		static (int, int[]) DrawKey(Transform t)
		{
			int order = 0;
			for (Transform p = t; p != null; p = p.parent)
				if (p.GetComponent<Canvas>() is Canvas c && c.enabled && (c.overrideSorting || c.isRootCanvas))
				{
					order = c.sortingOrder;
					break;
				}
			List<int> path = new List<int>();
			for (Transform p = t; p != null; p = p.parent)
				path.Insert(0, p.GetSiblingIndex());
			return (order, path.ToArray());
		}

		static int Compare((int order, int[] path) a, (int order, int[] path) b)
		{
			if (a.order != b.order)
				return a.order.CompareTo(b.order);
			for (int i = 0; i < a.path.Length && i < b.path.Length; i++)
				if (a.path[i] != b.path[i])
					return a.path[i].CompareTo(b.path[i]);
			return a.path.Length.CompareTo(b.path.Length);
		}
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;

		public abstract bool OverlapPoint(Vector2 point);

		protected Vector2 Local(Vector2 point) { return (Vector2)transform.InverseTransformPoint(new Vector3(point.x, point.y, transform.position.z)) - offset; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		public override bool OverlapPoint(Vector2 point)
		{
			Vector2 p = Local(point);
			return Mathf.Abs(p.x) <= size.x / 2f && Mathf.Abs(p.y) <= size.y / 2f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 s = transform.lossyScale;
			Vector2 center = transform.TransformPoint(offset);
			return (point - center).magnitude <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		public override bool OverlapPoint(Vector2 point)
		{
			Vector2 p = Local(point);
			bool inside = false;
			for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
				if ((points[i].y > p.y) != (points[j].y > p.y) && p.x < (points[j].x - points[i].x) * (p.y - points[i].y) / (points[j].y - points[i].y) + points[i].x)
					inside = !inside;
			return inside;
		}
	}
}
