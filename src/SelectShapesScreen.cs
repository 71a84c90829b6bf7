/*
 * The close button pops this screen through StackManager and plays a click when input is free.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectShapesScreen : MonoBehaviour {

	public void OnCloseButtonPressed()
	{
		if (InputController.canInput)
		{
			StackManager.Instance.OnBackButtonPressed(false);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
}
