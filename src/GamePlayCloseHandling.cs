/*
 * The slide-to-close bar of a gameplay screen, on the screen's GamePlayClose object. Dragging the
 * handle of GamePlayClose/Slider holds the mode's own touches (ConstantData.isClosePressed); letting
 * go before the end springs the handle back, and reaching the end closes the mode: the screen is
 * taken off the stack, the screen below shows again and the mode's OnClose coroutine tidies up and
 * destroys the screen. Instance is the bar of the gameplay screen opened last.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayCloseHandling : MonoBehaviour
{
	public static GamePlayCloseHandling Instance;
	public bool isCloseClicked;
	Slider slider;

	void Awake()
	{
		Instance = this;
		slider = transform.Find("Slider").GetComponent<Slider>();
		slider.onValueChanged.AddListener(OnSliderMoved);
	}

	void OnSliderMoved(float value)
	{
		if (isCloseClicked)
		{
			return;
		}
		ConstantData.isClosePressed = value > slider.minValue;
		if (value >= slider.maxValue)
		{
			isCloseClicked = true;
			transform.parent.SendMessage("OnClose");
			StackManager.Instance.PopScreeen();
			StackManager.Instance.PeekScreen().SetActive(true);
		}
	}

	void Update()
	{
		if (!isCloseClicked && slider.value > slider.minValue && !Input.GetMouseButton(0))
		{
			slider.value = slider.minValue;
		}
	}

	void OnDestroy()
	{
		ConstantData.isClosePressed = false;
	}
}
