// Stand-in for Unity's UnityEngine.EventSystems, written for this project: each frame the EventSystem reads the touch (or mouse),
// hits the UI graphics under it by their rects and sends pointer events the way Unity's StandaloneInputModule does; an
// EventTrigger calls the entries wired for pointer down and up.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public int sortingOrder;
		public int depth;
	}

	public class BaseEventData
	{
	}

	public class PointerEventData : BaseEventData
	{
		public int pointerId;
		public Vector2 position, delta, pressPosition;
		public RaycastResult pointerCurrentRaycast;
		public GameObject pointerEnter, pointerDrag, lastPress;
		public List<GameObject> hovered = new List<GameObject>();
		public int clickCount;
		public float clickTime;
		public bool eligibleForClick, dragging, useDragThreshold = true;
		GameObject press;

		public GameObject pointerPress
		{
			get { return press; }
			set
			{
				if (press == value)
					return;
				lastPress = press;
				press = value;
			}
		}

		public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		/// <summary>
		/// Fixed at 10 here, while Unity exposes pixelDragThreshold as a settable EventSystem
		/// property with that default.
		/// </summary>
		const int pixelDragThreshold = 10;
		[NonSerialized] Dictionary<int, PointerEventData> pointers = new Dictionary<int, PointerEventData>();

		void OnEnable()
		{
			if (current == null)
				current = this;
		}

		void OnDisable()
		{
			if (current == this)
				current = null;
		}

		void Update()
		{
			if (current != this)
				return;
			// Unlike Unity's StandaloneInputModule, the mouse is followed only from a press of
			// button 0 until its release. Hover enter and exit without a press never fire here,
			// and a mouse release sends exit as a touch release does.
			if (Input.touchCount > 0)
				foreach (Touch t in Input.touches)
					Process(t.fingerId, t.position, t.phase == TouchPhase.Began, t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			else if (Input.GetMouseButtonDown(0) || pointers.ContainsKey(-1))
				Process(-1, Input.mousePosition, Input.GetMouseButtonDown(0), !Input.GetMouseButton(0));
		}

		// Graphics with raycastTarget under the point, topmost first: a higher canvas sortingOrder first, then the one drawn
		// later (later in hierarchy order). A graphic counts when it is active and enabled and its nearest Canvas has an enabled
		// GraphicRaycaster.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			int depth = 0;
			Vector3 world = Camera.main.ScreenToWorldPoint(eventData.position);
			foreach (Canvas c in FindObjectsOfType<Canvas>())
				if (c.isRootCanvas)
					Walk(c.transform, world, 0, false, ref depth, raycastResults);
			raycastResults.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
		}

		/// <summary>
		/// Unity's graphic raycast also skips graphics under a CanvasGroup with blocksRaycasts off
		/// and points clipped by masks. This walk checks only active state, enabled flags and the
		/// rect.
		/// </summary>
		static void Walk(Transform t, Vector3 world, int order, bool rays, ref int depth, List<RaycastResult> results)
		{
			if (!t.gameObject.activeSelf)
				return;
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null)
			{
				if (!canvas.enabled)
					return;
				if (canvas.overrideSorting || canvas.isRootCanvas)
					order = canvas.sortingOrder;
				GraphicRaycaster caster = t.GetComponent<GraphicRaycaster>();
				rays = caster != null && caster.enabled;
			}
			Graphic graphic = t.GetComponent<Graphic>();
			if (graphic != null && graphic.enabled)
			{
				depth++;
				if (graphic.raycastTarget && rays && graphic.rectTransform.rect.Contains(RectTransformUtility.WorldToLocal(graphic.rectTransform, world)))
					results.Add(new RaycastResult { gameObject = t.gameObject, sortingOrder = order, depth = depth });
			}
			for (int i = 0; i < t.childCount; i++)
				Walk(t.GetChild(i), world, order, rays, ref depth, results);
		}

		void Process(int id, Vector2 position, bool pressed, bool released)
		{
			if (!pointers.TryGetValue(id, out PointerEventData e))
				pointers[id] = e = new PointerEventData { pointerId = id, position = position };
			e.delta = pressed ? Vector2.zero : position - e.position;
			e.position = position;
			List<RaycastResult> hits = new List<RaycastResult>();
			RaycastAll(e, hits);
			e.pointerCurrentRaycast = hits.Count > 0 ? hits[0] : new RaycastResult();
			GameObject over = e.pointerCurrentRaycast.gameObject;
			if (pressed)
				Press(e, over);
			if (released)
			{
				Release(e, over);
				pointers.Remove(id);
				return;
			}
			ExitAndEnter(e, over);
			Drag(e);
		}

		/// <summary>
		/// Selection is not modelled here; Unity's module also changes the EventSystem's selected
		/// object on press.
		/// </summary>
		void Press(PointerEventData e, GameObject over)
		{
			e.eligibleForClick = true;
			e.delta = Vector2.zero;
			e.dragging = false;
			e.useDragThreshold = true;
			e.pressPosition = e.position;
			ExitAndEnter(e, over);
			GameObject pressed = ExecuteHierarchy<IPointerDownHandler>(over, e, (h, d) => h.OnPointerDown(d)) ?? Handler<IPointerClickHandler>(over);
			float time = Time.unscaledTime;
			e.clickCount = pressed == e.lastPress && time - e.clickTime < 0.3f ? e.clickCount + 1 : 1;
			e.pointerPress = pressed;
			e.clickTime = time;
			e.pointerDrag = Handler<IDragHandler>(over);
			if (e.pointerDrag != null)
				Execute<IInitializePotentialDragHandler>(e.pointerDrag, e, (h, d) => h.OnInitializePotentialDrag(d));
		}

		/// <summary>
		/// No drop event is sent here, whereas Unity executes IDropHandler up the hierarchy from
		/// the object under the pointer before ending a drag.
		/// </summary>
		void Release(PointerEventData e, GameObject over)
		{
			Execute<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d));
			if (e.pointerPress != null && e.pointerPress == Handler<IPointerClickHandler>(over) && e.eligibleForClick)
				Execute<IPointerClickHandler>(e.pointerPress, e, (h, d) => h.OnPointerClick(d));
			e.eligibleForClick = false;
			e.pointerPress = null;
			if (e.pointerDrag != null && e.dragging)
				Execute<IEndDragHandler>(e.pointerDrag, e, (h, d) => h.OnEndDrag(d));
			e.dragging = false;
			e.pointerDrag = null;
			ExecuteHierarchy<IPointerExitHandler>(e.pointerEnter, e, (h, d) => h.OnPointerExit(d));
			e.pointerEnter = null;
			e.hovered.Clear();
		}

		void Drag(PointerEventData e)
		{
			if (!e.IsPointerMoving() || e.pointerDrag == null)
				return;
			if (!e.dragging && (!e.useDragThreshold || (e.pressPosition - e.position).sqrMagnitude >= pixelDragThreshold * pixelDragThreshold))
			{
				Execute<IBeginDragHandler>(e.pointerDrag, e, (h, d) => h.OnBeginDrag(d));
				e.dragging = true;
			}
			if (!e.dragging)
				return;
			if (e.pointerPress != e.pointerDrag)
			{
				Execute<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d));
				e.eligibleForClick = false;
				e.pointerPress = null;
			}
			Execute<IDragHandler>(e.pointerDrag, e, (h, d) => h.OnDrag(d));
		}

		// As Unity: exit goes to the old target and its parents up to the common ancestor, enter to the new target and its
		// parents up to it; each object's own handlers only.
		static void ExitAndEnter(PointerEventData e, GameObject target)
		{
			if (target == null || e.pointerEnter == null)
			{
				foreach (GameObject g in e.hovered.ToArray())
					Execute<IPointerExitHandler>(g, e, (h, d) => h.OnPointerExit(d));
				e.hovered.Clear();
				if (target == null)
				{
					e.pointerEnter = null;
					return;
				}
			}
			if (e.pointerEnter == target)
				return;
			Transform common = null;
			for (Transform a = e.pointerEnter != null ? e.pointerEnter.transform : null; a != null && common == null; a = a.parent)
				if (target.transform.IsChildOf(a))
					common = a;
			for (Transform t = e.pointerEnter != null ? e.pointerEnter.transform : null; t != null && t != common; t = t.parent)
			{
				Execute<IPointerExitHandler>(t.gameObject, e, (h, d) => h.OnPointerExit(d));
				e.hovered.Remove(t.gameObject);
			}
			e.pointerEnter = target;
			for (Transform t = target.transform; t != null && t != common; t = t.parent)
			{
				Execute<IPointerEnterHandler>(t.gameObject, e, (h, d) => h.OnPointerEnter(d));
				e.hovered.Add(t.gameObject);
			}
		}

		static IEnumerable<T> Handlers<T>(GameObject go)
		{
			foreach (Component c in go.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled))
					yield return h;
		}

		static GameObject Handler<T>(GameObject go)
		{
			for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
				foreach (T h in Handlers<T>(t.gameObject))
					return t.gameObject;
			return null;
		}

		static bool Execute<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> f)
		{
			if (go == null)
				return false;
			bool any = false;
			foreach (T h in new List<T>(Handlers<T>(go)))
			{
				any = true;
				try
				{
					f(h, e);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			}
			return any;
		}

		static GameObject ExecuteHierarchy<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> f)
		{
			GameObject target = Handler<T>(go);
			Execute(target, e, f);
			return target;
		}
	}

	/// <summary>
	/// Only PointerDown and PointerUp exist, with Unity's numbers 2 and 3. Unity's enum also has
	/// enter, exit, click, drag, drop, scroll, select, submit and cancel entries, and the stub's
	/// EventTrigger handles only these two.
	/// </summary>
	public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in triggers)
				if (entry.eventID == id)
					entry.callback.Invoke(eventData);
		}

		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }

		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
	}
}
