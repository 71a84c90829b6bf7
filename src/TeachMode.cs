/*
 * Lets the user pick shapes for teaching mode and saves that choice. Start restores the saved mode
 * flag and the slash-separated shape list from PlayerPrefs by switching the matching toggles on.
 * The toggle handlers keep ShapeSelection and the Start button in step. The back, Escape, Start
 * and pause paths write "teachmode" and "SelectedShape" back. While enabled, a random picture
 * replays its idle animation every 0.4 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class TeachMode : MonoBehaviour {

	public GameObject ToggleBtnParent;
	private GameObject BtnStart;
	/// <summary>
	/// Set by ToggleSelectBtn when teaching mode is switched on or off. When true, OnShapeSelection
	/// re-enables the Start button whenever any shape is selected.
	/// </summary>
	private bool IsToggelSelected = false;
	/// <summary>
	/// Mirrors the teaching-mode toggle. The save paths write teachmode 1 only while this is true
	/// and at least one shape is selected.
	/// </summary>
	private bool istoggle=false;

	/// <summary>
	/// True for Start's first 0.5 seconds, so toggles switched on while restoring saved state play
	/// no click sound and no tab_click animation.
	/// </summary>
	private bool IsSoundIntialize=true;
	private ArrayList SelectedData = new ArrayList ();
	private string[] arrayOfSelectedShape;
	/// <summary>
	/// Names of the shapes currently on, read from each toggle's Shape-Name text. This list is what
	/// gets joined and saved.
	/// </summary>
	private List<string> ShapeSelection;

	void OnEnable(){
		// The first call comes after 1.2 seconds, then one every 0.4 seconds.
		InvokeRepeating ("PageAnimation", 1.2f, 0.4f);
	}
	void OnDisable(){
		if (transform.parent.transform.Find ("SettingScreen") && !transform.parent.transform.Find ("MoreApps")) {
			SettingScreen.Instance.AnimStart ();
		}
	}
	public void PageAnimation(){
		// The int overload of Random.Range excludes its upper bound, so this yields 1 to 13,
		// picking one of Picture1 to Picture13.
		int pictureNumber = UnityEngine.Random.Range (1,14);
		transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture" + pictureNumber).transform.parent.GetComponent<Animator> ().SetTrigger ("idle");
	}


	IEnumerator Start(){

		BtnStart = transform.Find ("WoodenBg/TeachImages_Panel/BottomPanel/Btn-Start").gameObject;

		ShapeSelection = new List<string> ();
		ShapeSelection.Clear ();
		SelectedData.Clear ();

		// Setting isOn raises the toggle's value-changed event, so any handler wired to it runs
		// now, while IsSoundIntialize still mutes it.
		if (PlayerPrefs.GetInt ("teachmode") == 1) {
			istoggle = true;
			transform.Find ("WoodenBg/TeachImages_Panel/BottomPanel/Toggle_Teachingmode").gameObject.GetComponent<Toggle> ().isOn = true;
		} else {
			istoggle = false;
			transform.Find ("WoodenBg/TeachImages_Panel/BottomPanel/Toggle_Teachingmode").gameObject.GetComponent<Toggle> ().isOn = false;
		}

		// When shapes were saved earlier, the Start button is usable straight away.
		if (PlayerPrefs.GetString ("SelectedShape") != string.Empty) {
		
			BtnStart.GetComponent<Button> ().interactable = true;
			BtnStart.GetComponent<Image> ().DOFade (1.0f, 0.0f);
			if (SelectedData.Count > 0) {
				for (int i = 0; i < SelectedData.Count; i++) {
					SelectedData.Remove (0);
				}
			}
		
			string ShapeString = string.Empty;
			ShapeString = PlayerPrefs.GetString ("SelectedShape");
			// The list is saved as names each followed by a slash, so "Square/Circle/" splits into
			// Square, Circle and a trailing empty entry, which the loop below skips.
			if (ShapeString != " ") {
				arrayOfSelectedShape = ShapeString.Split ('/');
			}

			foreach (string Data in arrayOfSelectedShape) {
				SelectedData.Add (Data);
			}

			foreach (string NameShape in SelectedData) {
				if (NameShape != string.Empty) {
					SetToggleShape (NameShape);
				}
			}
		}
		else {
			// Nothing saved: the button is dimmed to alpha 175 of 255 and cannot be pressed.
			BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
			BtnStart.GetComponent<Button> ().interactable = false;
		}
		// Only after this wait do toggle changes play sounds and animations.
		yield return new WaitForSeconds (0.5f);
		IsSoundIntialize=false;
	}

	/// <summary>
	/// Switches on the picture toggle for one saved shape name. The mapping is not in numeric order
	/// (Arrow is Picture12, Crescent is Picture13), and unknown names do nothing.
	/// </summary>
	void SetToggleShape(string NameShape){
		
		
		if (NameShape == "Arrow") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture12").GetComponent<Toggle> ().isOn = true;
		}  else if (NameShape == "Square") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture1").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Rectangle") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture2").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Triangle") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture3").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Rhombus") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture4").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Semicircle") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture5").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Pentagon") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture6").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Star") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture7").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Circle") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture8").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Hexagon") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture9").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Oval") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture10").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Heart") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture11").GetComponent<Toggle> ().isOn = true;
		} else if (NameShape == "Crescent") {
			transform.Find ("WoodenBg/TeachImages_Panel/TeachImageMaskPanel/TeachImage_Panel/ParentObject/Picture13").GetComponent<Toggle> ().isOn = true;
		} 

	}
	/// <summary>
	/// Handles every shape toggle change, including those made by SetToggleShape during restore.
	/// The name comes from the Shape-Name text under the toggle's parent, so that text must match
	/// the saved names.
	/// </summary>
	public void OnShapeSelection(Toggle shapeToggle)
	{
		if (!IsSoundIntialize) {
			AudioManager.Instance.PlayButtonClickSound();
			shapeToggle.transform.parent.GetComponent<Animator> ().SetTrigger ("tab_click");
		}
		// Adding skips names already in the list. The Start button is enabled only when at least
		// one shape is on and teaching mode is on.
		if (shapeToggle.isOn) {			
			if (!ShapeSelection.Contains (shapeToggle.transform.parent.transform.Find ("Shape-Name").gameObject.GetComponent<Text> ().text)) {
				ShapeSelection.Add (shapeToggle.transform.parent.transform.Find ("Shape-Name").gameObject.GetComponent<Text> ().text);
			}
			if(ShapeSelection.Count==0){
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}else if(istoggle){
				BtnStart.GetComponent<Button> ().interactable = true;
				BtnStart.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
			}else {
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}

		} else {
			ShapeSelection.Remove (shapeToggle.transform.parent.transform.Find ("Shape-Name").gameObject.GetComponent<Text> ().text);
			if(ShapeSelection.Count==0){
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}else if(istoggle){
				BtnStart.GetComponent<Button> ().interactable = true;
				BtnStart.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
			}else {
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}
		}


		// Re-applies the button state that follows from the teaching-mode toggle's last change.
		if (IsToggelSelected) {
			if(ShapeSelection.Count!=0){
				BtnStart.GetComponent<Button> ().interactable = true;
				BtnStart.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
			}else if(ShapeSelection.Count==0){
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}
		}
	
	}
	
	void Update () {
		// Escape, the Android back key, only saves the selection here. Teachmode becomes 1 only
		// with teaching mode on and at least one shape; otherwise it becomes 0 and the stored list
		// is left as it was.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			
          

			if (InputController.canInput) {
				InputController.Instance.DisableInputForDelay (0.9f);
				if (ShapeSelection.Count!=0) {
					InputController.Instance.DisableInputForDelay (0.9f);
					if (istoggle) {
						string ShapeString = string.Empty;
						if (ShapeSelection.Count > 0) {
							PlayerPrefs.SetInt ("teachmode", 1);
							// Distinct drops repeats before joining, so Square and Circle are
							// saved as "Square/Circle/".
							ShapeSelection = ShapeSelection.Distinct ().ToList ();
							foreach (string Data in ShapeSelection) {
								ShapeString = ShapeString + Data + "/";
							}
							PlayerPrefs.SetString ("SelectedShape", ShapeString);
						} else {
							PlayerPrefs.SetInt ("teachmode", 0);
						}
                    
            
					} else {
						PlayerPrefs.SetInt ("teachmode", 0);
					}
				}else{
					PlayerPrefs.SetInt ("teachmode", 0);
				}
			}
		}
	}


	/// <summary>
	/// Pops this screen through StackManager, then saves in the same way as the Escape path.
	/// </summary>
	public void OnBackBtnPressed()
	{
		if (InputController.canInput) {
			StackManager.Instance.OnBackButtonPressed (false);
			AudioManager.Instance.PlayButtonClickSound ();

			InputController.Instance.DisableInputForDelay (0.9f);

            
			if (ShapeSelection.Count!=0) {
				InputController.Instance.DisableInputForDelay (0.9f);
				if (istoggle) {
					string ShapeString = string.Empty;
					if (ShapeSelection.Count > 0) {
                        PlayerPrefs.SetInt ("teachmode", 1);
                        ShapeSelection = ShapeSelection.Distinct ().ToList ();
                        ShapeString = string.Empty;
                        foreach (string Data in ShapeSelection) {
                            ShapeString = ShapeString + Data + "/";
                        }
                        PlayerPrefs.SetString ("SelectedShape", ShapeString);
                    } else {
                        PlayerPrefs.SetInt ("teachmode", 0);
                    }                      
				} else {
					PlayerPrefs.SetInt ("teachmode", 0);
				}
			}else{
				PlayerPrefs.SetInt ("teachmode", 0);
			}


		}
	}


	/// <summary>
	/// Turning teaching mode on keeps the selection and enables Start if any shape is on.
	/// Otherwise, and whenever it is turned off, the saved flag and list are cleared and Start is
	/// disabled.
	/// </summary>
	public void ToggleSelectBtn(Toggle teachingModeToggle){
		if (teachingModeToggle.isOn) {
			istoggle = true;
		} else {
			istoggle = false;
		}
		if (!IsSoundIntialize) {
			AudioManager.Instance.PlayButtonClickSound ();
		}
		if (teachingModeToggle.isOn) {
			IsToggelSelected = true;
			if (ShapeSelection.Count != 0) {
				PlayerPrefs.SetInt ("teachmode", 1);
				BtnStart.GetComponent<Button> ().interactable = true;
				BtnStart.GetComponent<Image> ().color = new Color (255, 255, 255, 255);
			} else {
				PlayerPrefs.SetInt ("teachmode", 0);
				PlayerPrefs.SetString ("SelectedShape", null);
				BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
				BtnStart.GetComponent<Button> ().interactable = false;
			}
		} else {
			IsToggelSelected = false;
			PlayerPrefs.SetInt ("teachmode", 0);
			PlayerPrefs.SetString ("SelectedShape", null);
			BtnStart.GetComponent<Image> ().color = new Color32 (255, 255, 255, 175);
			BtnStart.GetComponent<Button> ().interactable = false;
		}
	}
	/// <summary>
	/// With shapes selected and teaching mode on, saves the list, leaves through OnBackBtnPressed,
	/// re-enables input, calls MainScreen.OnTrace and one second later destroys two screens. With
	/// teaching mode off, the saved list is emptied and the flag set to 0.
	/// </summary>
	public void OnStartButtton(Toggle teachingModeToggle){
		if (!IsSoundIntialize) {
			AudioManager.Instance.PlayButtonClickSound ();
		}
		if (IsToggelSelected) {
			BtnStart.GetComponent<Button> ().interactable = true;
		}
		if (ShapeSelection.Count!=0) {
			InputController.Instance.DisableInputForDelay (0.9f);
			if (teachingModeToggle.isOn) {
				PlayerPrefs.SetInt ("teachmode", 1);
				string ShapeString = string.Empty;
				if (ShapeSelection.Count > 0) {
					ShapeSelection = ShapeSelection.Distinct ().ToList ();
					ShapeString = string.Empty;
					foreach (string Data in ShapeSelection) {
						ShapeString = ShapeString + Data + "/";
					}
					PlayerPrefs.SetString ("SelectedShape", ShapeString);
					OnBackBtnPressed ();
					InputController.Instance.EnableInput ();
					MainScreen.Instance.OnTrace (null);
					Invoke ("DestroyOnClick", 1f);


				} else {
					PlayerPrefs.SetString ("SelectedShape", ShapeString);
					PlayerPrefs.SetInt ("teachmode", 0);
				}
			} else {
				PlayerPrefs.SetString ("SelectedShape", string.Empty);
				PlayerPrefs.SetInt ("teachmode", 0);
			}
		}
    }
    
    /// <summary>
    /// Pops and destroys the top two screens on StackManager's stack, so at least two must be
    /// there.
    /// </summary>
    void DestroyOnClick()
	{
		Destroy (StackManager.Instance.PopScreeen());
		Destroy (StackManager.Instance.PopScreeen());
	}




    /// <summary>
    /// Repeats the save done by the back paths, so the selection is kept when the app is paused.
    /// </summary>
    public void OnApplicationPause()
    {
        if (ShapeSelection.Count != 0)
        {
            InputController.Instance.DisableInputForDelay(0.9f);
            if (istoggle)
            {
                string ShapeString = string.Empty;
                if (ShapeSelection.Count > 0)
                {
                    PlayerPrefs.SetInt("teachmode", 1);
                    ShapeSelection = ShapeSelection.Distinct().ToList();
                    ShapeString = string.Empty;
                    foreach (string Data in ShapeSelection)
                    {
                        ShapeString = ShapeString + Data + "/";
                    }
                    PlayerPrefs.SetString("SelectedShape", ShapeString);
                }
                else
                {
                    PlayerPrefs.SetInt("teachmode", 0);
                }
            }
            else
            {
                PlayerPrefs.SetInt("teachmode", 0);
            }          
        }
        else
        {
            PlayerPrefs.SetInt("teachmode", 0);
        }
    }
}
