// The example's stand-in for an EventTrigger with PointerDown and PointerUp entries: the scene builder wires each
// event to the call the editor would have wired.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class PointerTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public UnityEvent PointerDown = new UnityEvent();
	public UnityEvent PointerUp = new UnityEvent();

	public void OnPointerDown(PointerEventData eventData)
	{
		PointerDown.Invoke();
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		PointerUp.Invoke();
	}
}
