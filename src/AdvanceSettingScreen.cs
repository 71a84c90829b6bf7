/*
 * Grown-ups advanced settings panel. The back button pops it through StackManager, and the four
 * toggle handlers only give feedback, locking input for 0.2s and playing a click when input is
 * free.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvanceSettingScreen : MonoBehaviour
{
	public Toggle TraceShape;
	public Toggle MakeShape;
	public Toggle FillColor;
	public Toggle SelectColor;


	public void OnBackBtnPressed()
	{
		if (InputController.canInput)
		{
            StackManager.Instance.OnBackButtonPressed(false);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
	// Use this for initialization
	void Start () 
	{
	}

	/// <summary>
	/// Locks input for 0.2s, against 0.5s on the main settings toggles. A change made while input
	/// is locked gets no sound.
	/// </summary>
	public void CheckTraceShapeOn(Toggle Status)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.2f);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
	public void CheckMakeShapeOn(Toggle Status)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.2f);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
	public void CheckFillColorOn(Toggle Status)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.2f);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
	public void CheckSelectColorOn(Toggle Status)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.2f);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
}
