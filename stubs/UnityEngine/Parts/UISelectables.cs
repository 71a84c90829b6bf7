// Stand-in for Unity's UI controls (Selectable, Button, Toggle, Slider), written for this project: clicks and drags arrive from the EventSystem.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity, Button here acts on a click of any pointer button, and Slider runs left to
	/// right only, with no direction or whole-number options. Toggle and Slider also skip their
	/// change event when the game object's template flag is set, a flag Unity's GameObject does not
	/// have.
	/// </summary>
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerExitHandler
	{
		public bool interactable = true;

		public bool IsInteractable() { return interactable; }

		// Empty: as in Unity, a selectable takes the press and the pointer exit, so they don't go on to its parents.
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		[SerializeField] bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				if (!gameObject.template)
					onValueChanged.Invoke(value);
			}
		}

		public void SetIsOnWithoutNotify(bool value) { m_IsOn = value; }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable())
				isOn = !isOn;
		}
	}

	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		public RectTransform handleRect;
		public float minValue;
		public float maxValue = 1f;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		[SerializeField] float m_Value;
		Vector2 offset;

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (m_Value == v)
					return;
				m_Value = v;
				UpdateVisuals();
				if (!gameObject.template)
					onValueChanged.Invoke(v);
			}
		}
		public float normalizedValue
		{
			get { return Mathf.InverseLerp(minValue, maxValue, m_Value); }
			set { this.value = Mathf.Lerp(minValue, maxValue, value); }
		}

		void OnEnable() { UpdateVisuals(); }

		void UpdateVisuals()
		{
			if (handleRect != null && handleRect.parent is RectTransform area)
			{
				Rect r = area.rect;
				handleRect.localPosition = new Vector3(r.xMin + normalizedValue * r.width, handleRect.localPosition.y, handleRect.localPosition.z);
			}
		}

		bool MayDrag() { return IsActive() && IsInteractable() && handleRect != null && handleRect.parent is RectTransform; }

		void UpdateDrag(PointerEventData eventData)
		{
			RectTransform area = (RectTransform)handleRect.parent;
			if (area.rect.width > 0f && RectTransformUtility.ScreenPointToLocalPointInRectangle(area, eventData.position, null, out Vector2 local))
				normalizedValue = Mathf.Clamp01((local.x - area.rect.xMin - offset.x) / area.rect.width);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!MayDrag())
				return;
			base.OnPointerDown(eventData);
			offset = Vector2.zero;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(handleRect, eventData.pressPosition, null, out Vector2 local);
			if (handleRect.rect.Contains(local))
				offset = local;
			else
				UpdateDrag(eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			if (MayDrag())
				UpdateDrag(eventData);
		}

		public void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }
	}
}
