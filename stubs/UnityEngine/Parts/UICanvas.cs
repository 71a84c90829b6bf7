// Stand-in for Unity's Canvas, CanvasGroup, GraphicRaycaster and HorizontalLayoutGroup, written for this project: sorting, raycast switches and a plain horizontal layout.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	/// <summary>
	/// Only ScreenSpaceCamera exists, with value 0 as the default; in Unity it is 1, after
	/// ScreenSpaceOverlay.
	/// </summary>
	public enum RenderMode { ScreenSpaceCamera }

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public bool overrideSorting;
		public int sortingOrder;

		public bool isRootCanvas
		{
			get
			{
				for (Transform t = transform.parent; t != null; t = t.parent)
					if (t.GetComponent<Canvas>() != null)
						return false;
				return true;
			}
		}
	}

	/// <summary>
	/// Unity's CanvasGroup also has interactable, blocksRaycasts and ignoreParentGroups; this stub
	/// has only alpha.
	/// </summary>
	public sealed class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : UIBehaviour
	{
	}

	public class HorizontalLayoutGroup : UIBehaviour
	{
		public TextAnchor childAlignment;
		string laidOut;

		void OnEnable() { laidOut = null; }

		void LateUpdate()
		{
			RectTransform self = (RectTransform)transform;
			List<RectTransform> kids = self.Cast<Transform>().Where(t => t.gameObject.activeSelf).Cast<RectTransform>().ToList();
			string key = self.rect + "|" + string.Join("|", kids.Select(k => k.GetHashCode() + ":" + k.sizeDelta + k.localScale));
			if (key == laidOut)
				return;
			laidOut = key;
			Rect r = self.rect;
			float ax = (int)childAlignment % 3 * 0.5f, ay = 1f - (int)childAlignment / 3 * 0.5f;
			float used = kids.Sum(k => k.sizeDelta.x * k.localScale.x);
			float extra = Mathf.Max(0f, r.width - used);
			float x = r.xMin;
			float slack = kids.Count > 0 ? extra / kids.Count : 0f;
			foreach (RectTransform k in kids)
			{
				Vector2 size = Vector3.Scale(k.sizeDelta, k.localScale);
				float left = x + slack * ax;
				float bottom = r.yMin + (r.height - size.y) * ay;
				k.localPosition = new Vector3(left + size.x * k.pivot.x, bottom + size.y * k.pivot.y, k.localPosition.z);
				x += size.x + slack;
			}
		}
	}
}
