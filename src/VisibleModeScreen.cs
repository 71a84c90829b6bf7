/*
 * Settings panel with six toggles that show or hide the six game modes on the main screen. Each
 * handler mirrors its toggle into a ConstantData flag and a PlayerPrefs key. countOffSwitch and
 * listOfModeWhichIsOff track hidden modes, capped at five so at least one mode stays visible; at
 * five, the one remaining toggle is locked. Closing the panel pushes all six flags to the main
 * screen.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;


public class VisibleModeScreen : MonoBehaviour {

	public Toggle GamePlayMode1;
	public Toggle GamePlayMode2;
	public Toggle GamePlayMode3;
	public Toggle GamePlayMode4;
	public Toggle GamePlayMode5;
	public Toggle GamePlayMode6;
	/// <summary>
	/// Number of modes hidden, 0 to 5; it rises only through ToggleIsOff and falls when a toggle is
	/// turned back on.
	/// </summary>
	private int countOffSwitch = 0;

	private string modeName=string.Empty; 
	/// <summary>
	/// Names of hidden modes; ToggleIsOff uses it to find which toggle is left on.
	/// </summary>
	private List<string> listOfModeWhichIsOff=new List<string>();

	void Start () {
		// Start rebuilds the count from the stored flags, so hidden modes are counted before any
		// click.
		if (ConstantData.isTraceModeVisible) {
			GamePlayMode1.isOn = true;
		} else {
			GamePlayMode1.isOn= false;
			ToggleIsOff ("TraceMode");
		}

		if (ConstantData.isCreateShapeModeVisible) {
			GamePlayMode2.isOn = true;
		} else {
			GamePlayMode2.isOn= false;
			ToggleIsOff ("CreateShapeMode");
		}

		if (ConstantData.isMatchShapeModeVisible) {
			GamePlayMode3.isOn = true;
		} else {
			GamePlayMode3.isOn= false;
			ToggleIsOff ("MatchMode");
		}

		if (ConstantData.isFillColorModeModeVisible) {
			GamePlayMode4.isOn = true;
		} else {
			GamePlayMode4.isOn= false;
			ToggleIsOff ("FillMode");
		}

		if (ConstantData.isPairModeVisible) {
			GamePlayMode5.isOn = true;
		} else {
			GamePlayMode5.isOn= false;
			ToggleIsOff ("PairMode");
		}

		if (ConstantData.isLearnColorModeVisible) {
			GamePlayMode6.isOn = true;
		} else {
			GamePlayMode6.isOn= false;
			ToggleIsOff ("LearnColor");
		}
	}

	void OnDisable(){
		// Restarts the settings animation only when a SettingScreen sibling exists and no MoreApps
		// sibling does.
		if (transform.parent.transform.Find ("SettingScreen") && !transform.parent.transform.Find ("MoreApps")) {
			SettingScreen.Instance.AnimStart ();
		}
		// Runs on every close, so the main screen picks up whatever flags changed.
		MainScreen.Instance.CheckVisibility (ConstantData.isTraceModeVisible, ConstantData.isCreateShapeModeVisible, ConstantData.isMatchShapeModeVisible, ConstantData.isFillColorModeModeVisible, ConstantData.isPairModeVisible, ConstantData.isLearnColorModeVisible);
	}

	public void GamePlayMode1Visible(Toggle Status)
	{
		// While input is blocked the click is undone: the toggle is set back to the stored flag
		// without firing its handler again.
		if (InputController.canInput) {
			// Blocks further clicks for 0.2 s, so a second tap within that time is reverted by the
			// else branch.
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				// Turning a mode on frees one slot and unlocks every toggle, including one locked
				// at five.
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("TraceMode");
                // PlayerPrefs stores the inverse of the flag: 0 visible, 1 hidden.
                PlayerPrefs.SetInt("isTraceMode", 0);
				ConstantData.isTraceModeVisible = true;
				IntreactAllToggle ();
			} else {
				modeName="TraceMode";
				// With five already hidden nothing is stored and ToggleIsOff does nothing, keeping
				// one mode visible.
				if(countOffSwitch < 5){
                    PlayerPrefs.SetInt("isTraceMode", 1);
                    ConstantData.isTraceModeVisible = false;
				}
				ToggleIsOff (modeName);
			}
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isTraceModeVisible);
		}
	}

	/// <summary>
	/// Same steps as GamePlayMode1Visible for CreateShapeMode and its isCreateMode key.
	/// </summary>
	public void GamePlayMode2Visible(Toggle Status)
	{
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("CreateShapeMode");
                PlayerPrefs.SetInt("isCreateMode", 0);
				ConstantData.isCreateShapeModeVisible = true;
				IntreactAllToggle ();
			}  else {
				modeName="CreateShapeMode";
				if(countOffSwitch < 5){
                        PlayerPrefs.SetInt("isCreateMode", 1);
                        ConstantData.isCreateShapeModeVisible =false;
				}
				ToggleIsOff (modeName);
            }
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isCreateShapeModeVisible);
		}
	}

	/// <summary>
	/// Same steps for MatchMode and its isMaTchMode key.
	/// </summary>
	public void GamePlayMode3Visible(Toggle Status)
	{
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("MatchMode");
                PlayerPrefs.SetInt("isMaTchMode", 0);
                ConstantData.isMatchShapeModeVisible =true;
				IntreactAllToggle ();
			} else {
				modeName="MatchMode";
				if(countOffSwitch < 5){
                        PlayerPrefs.SetInt("isMaTchMode", 1);
                        ConstantData.isMatchShapeModeVisible = false;
				}
				ToggleIsOff (modeName);
            }
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isMatchShapeModeVisible);
		}
	}

	/// <summary>
	/// Same steps for FillMode and its isFillMode key.
	/// </summary>
	public void GamePlayMode4Visible(Toggle Status)
	{
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("FillMode");
                PlayerPrefs.SetInt("isFillMode", 0);
				ConstantData.isFillColorModeModeVisible = true;
				IntreactAllToggle ();
			}  else {
				modeName="FillMode";
				if(countOffSwitch < 5){
                        PlayerPrefs.SetInt("isFillMode", 1);
                        ConstantData.isFillColorModeModeVisible = false;
				}
				ToggleIsOff (modeName);
            }
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isFillColorModeModeVisible);
		}
	}

	/// <summary>
	/// Same steps for PairMode and its isPairMode key.
	/// </summary>
	public void GamePlayMode5Visible(Toggle Status)
	{
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("PairMode");
                PlayerPrefs.SetInt("isPairMode", 0);
				ConstantData.isPairModeVisible = true;
				IntreactAllToggle ();
			} else {
				modeName="PairMode";
				if(countOffSwitch < 5){
                        PlayerPrefs.SetInt("isPairMode", 1);
                        ConstantData.isPairModeVisible = false;
				}
				ToggleIsOff (modeName);
            }
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isPairModeVisible);
		}
	}

	/// <summary>
	/// Same steps for LearnColor and its isLearnColorMode key.
	/// </summary>
	public void GamePlayMode6Visible(Toggle Status)
	{
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay (0.2f);
			AudioManager.Instance.PlayButtonClickSound ();
			if (Status.isOn) {
				countOffSwitch--;
				listOfModeWhichIsOff.Remove ("LearnColor");
                PlayerPrefs.SetInt("isLearnColorMode", 0);
				ConstantData.isLearnColorModeVisible = true;
				IntreactAllToggle ();
			}  else {
				modeName="LearnColor";
				if(countOffSwitch < 5){
                        PlayerPrefs.SetInt("isLearnColorMode", 1);
                        ConstantData.isLearnColorModeVisible = false;
				}
				ToggleIsOff (modeName);
            }
		} else {
			Status.SetIsOnWithoutNotify (ConstantData.isLearnColorModeVisible);
		}
	}

	public void OnBackBtnPressed(){
		if (InputController.canInput) {
			StackManager.Instance.OnBackButtonPressed (false);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}

	private void ToggleIsOff(string modeName){
		if(countOffSwitch < 5){
			countOffSwitch++;
			listOfModeWhichIsOff.Add (modeName);
			// At the fifth hidden mode the first name absent from the list is the one still
			// visible; its toggle is made non-interactable so it cannot be hidden too. Example:
			// all but PairMode hidden locks GamePlayMode5.
			if (countOffSwitch == 5){
				if (!listOfModeWhichIsOff.Contains ("TraceMode")) {
					GamePlayMode1.interactable = false;
				}else if(!listOfModeWhichIsOff.Contains ("CreateShapeMode")){
					GamePlayMode2.interactable = false;
				}else if(!listOfModeWhichIsOff.Contains ("MatchMode")){
					GamePlayMode3.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("FillMode")) {
					GamePlayMode4.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("PairMode")) {
					GamePlayMode5.interactable = false;
				}else if (!listOfModeWhichIsOff.Contains ("LearnColor")) {
					GamePlayMode6.interactable = false;
				}
			}
		}
	}

	private void IntreactAllToggle(){
		// Unlocks all six, since after a mode comes back on no toggle is the last one visible.
		GamePlayMode1.interactable = true;
		GamePlayMode2.interactable = true;
		GamePlayMode3.interactable = true;
		GamePlayMode4.interactable = true;
		GamePlayMode5.interactable = true;
		GamePlayMode6.interactable = true;
	}
}
