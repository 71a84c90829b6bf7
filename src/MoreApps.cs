/*
 * Drives the more-apps catalogue, which has a kids tab and a parent tab. Each tab has a badge, and
 * whether it has been seen is kept in PlayerPrefs under MoreAppKidsClicked and
 * MoreAppParentClicked. Start opens on the kids tab, settles both badges and lays out the
 * FruitBlast install panel. App buttons stop the why-free animation and spawn the MoreAppsInstall
 * screen for the chosen app. Closing pops the screen through StackManager, and OnDisable then
 * clears the main screen's black backdrop and restarts the settings screen's why-free animation.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MoreApps : MonoBehaviour
{
	/// <summary>
	/// Only the first copy's Awake sets this, so later copies leave it pointing at the first.
	/// </summary>
	public static MoreApps instance;
	public Animator ControllerWhyFree;
	public GameObject KidsGames;
	public GameObject ParentGames;

	public GameObject KidsActiveBtn;
	public GameObject ParentActiveBtn;
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}
	public void OnCloseButtonPressed()
	{
		if (InputController.canInput)
		{
			StackManager.Instance.OnBackButtonPressed(false);
			AudioManager.Instance.PlayButtonClickSound();
		}
	}
	public void animStart()
	{
		ControllerWhyFree.SetTrigger("Normal");
	}
	void Start()
	{
		animStart();
		ConstantData.IsMoreAppKids = true;
		// A seen kids badge is hidden at once. Otherwise its image fades over 1.2s after a 2s
		// delay and its text over 1.1s after 1.95s, so the text is gone at 3.05s and the image at
		// 3.2s.
		if (PlayerPrefs.GetInt("MoreAppKidsClicked", 0) == 1)
		{
			KidsActiveBtn.transform.parent.transform.Find("CountImg").gameObject.SetActive(false);
		}
		else
		{
			KidsActiveBtn.transform.parent.transform.Find("CountImg").GetComponent<Image>().DOFade(0, 1.2f).SetDelay(2f).SetEase(Ease.Linear);
			KidsActiveBtn.transform.parent.transform.Find("CountImg").GetComponentInChildren<Text>().DOFade(0, 1.1f).SetDelay(1.95f).SetEase(Ease.Linear);
		}


		// The parent badge stays visible until OnParentBtnPressed fades it and records the flag.
		if (PlayerPrefs.GetInt("MoreAppParentClicked", 0) == 1)
		{
			ParentActiveBtn.transform.parent.transform.Find("CountImg").gameObject.SetActive(false);
		}
		// Opening with the kids tab showing marks it seen, so the next opening hides its badge
		// without a fade.
		if (KidsGames.activeSelf)
		{
			PlayerPrefs.SetInt("MoreAppKidsClicked",1);
		}
		// If this hierarchy path is renamed, Find returns null and the .gameObject access throws.
		GameObject InstallNowPanel = ParentGames.transform.Find("FruitBlast/BottomParent/InstallNow-Panel").gameObject;
		InstallNowPanel.transform.Find("Text").gameObject.SetActive(true);
		InstallNowPanel.transform.Find("Btn-InstallNow").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(270, -5, 0);
	}

	void OnDisable()
	{
		MainScreen.Instance.blackBg.SetActive(false);
		if (this.transform.parent.transform.Find("SettingScreen"))
		{
            SettingScreen.Instance.AnimStart();
		}
	}


	/// <summary>
	/// The click plays before the input check, so it sounds even while input is locked. The other
	/// catalogue app buttons follow the same pattern.
	/// </summary>
	public void OnAbcSpelling()
	{
		AudioManager.Instance.PlayButtonClickSound();
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			LoadClickApp("AbcSpelling");
		}
	}
	void OnSpellKidsURL()
	{
		Application.OpenURL(ConstantData.SPELLKIDSURL);
	}

	public void OnAbcKids()
	{
		AudioManager.Instance.PlayButtonClickSound();
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			LoadClickApp("AbcKids");
		}
	}
	void On123NumberURL()
	{
		Application.OpenURL(ConstantData.KIDS123NumbersURL);
	}
	public void OnPuzzleKids()
	{
		AudioManager.Instance.PlayButtonClickSound();
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			LoadClickApp("PuzzleKids");
		}
	}
	public void OnMathKids()
	{
		AudioManager.Instance.PlayButtonClickSound();
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			LoadClickApp("MathKids");
		}
	}
	public void On123Kids()
	{
		AudioManager.Instance.PlayButtonClickSound();
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			LoadClickApp("123Numbers");
		}
	}
    /// <summary>
    /// Re-activates the why-free animator that the parent tab hides before triggering Normal, then
    /// shows only the kids button and list.
    /// </summary>
    public void OnKidsBtnPressed()
    {
        if (InputController.canInput)
        {
	        InputController.Instance.DisableInputForDelay(0.5f);
            ConstantData.IsMoreAppKids = true;
            AudioManager.Instance.PlayButtonClickSound();
            if (!ControllerWhyFree.gameObject.activeSelf)
                ControllerWhyFree.gameObject.SetActive(true);
			animStart();
			KidsActiveBtn.SetActive(true);
			KidsGames.SetActive(true);
			ParentActiveBtn.SetActive(false);
			ParentGames.SetActive(false);
		}
	}
	public void OnParentBtnPressed()
	{
		if (InputController.canInput)
		{
			ConstantData.IsMoreAppKids = false;
			AudioManager.Instance.PlayButtonClickSound();
			InputController.Instance.DisableInputForDelay(0.5f);
			// Fades the parent badge over 1.2s after a 1.2s delay, records the tab as seen and
			// clears the more-apps alerts on the main screen and the settings screen.
			ParentActiveBtn.transform.parent.transform.Find("CountImg").GetComponent<Image>().DOFade(0, 1.2f).SetDelay(1.2f).SetEase(Ease.Linear);
			ParentActiveBtn.transform.parent.transform.Find("CountImg").GetComponentInChildren<Text>(true).DOFade(0, 1.1f).SetDelay(1.15f).SetEase(Ease.Linear);
			PlayerPrefs.SetInt("MoreAppParentClicked", 1);
			MainScreen.Instance.AlertMoreApps.SetActive(false);

			// SettingScreen.Instance stays null until a settings screen's Awake has assigned it,
			// so that alert is only cleared when one exists.
			if (SettingScreen.Instance != null)
			{
				SettingScreen.Instance.AlertForMoreApps.SetActive(false);
			}

				if (ControllerWhyFree.gameObject.activeSelf)
				ControllerWhyFree.gameObject.SetActive(false);
			KidsActiveBtn.SetActive(false);
			KidsGames.SetActive(false);
			ParentActiveBtn.SetActive(true);
			ParentGames.SetActive(true);
		}
    }
    public void OnFruitBlastBtn()
	{
		AudioManager.Instance.PlayButtonClickSound();
		// The click always plays, but the store link opens only with free input and internet. It
		// opens 0.3s later, inside the 0.7s input lock.
		if (InputController.canInput && StackManager.Instance.isInternetAvailable())
		{
			InputController.Instance.DisableInputForDelay(0.7f);
			Invoke("InstallNow", 0.3f);

		}
	}
	void InstallNow()
	{
		Application.OpenURL(ConstantData.FRUITCUBEBLASTURL);
	}
	public void OnWhyItsFreeButtonPressed()
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);

            ControllerWhyFree.SetTrigger("Pressed");
			AudioManager.Instance.PlayButtonClickSound();
			Invoke("WhyitsFree", 0.3f);
		}
	}

	void WhyitsFree()
	{
		// Both the screen's canvas and its black backdrop canvas get sorting order 9, so they draw
		// on the same layer.
		var WhyItsFreeScreen = StackManager.Instance.SpawnUIScreen("WhyItsFree", false, true);
		WhyItsFreeScreen.GetComponent<Canvas>().sortingOrder = 9;
		WhyItsFreeScreen.transform.Find("Image-BlackBG").GetComponent<Canvas>().sortingOrder = 9;
	}
	/// <summary>
	/// Stops the why-free animation and spawns MoreAppsInstall, then passes the app key to it
	/// through its static Instance. The key must come after the spawn.
	/// </summary>
	void LoadClickApp(string GameName)
	{
		ControllerWhyFree.SetTrigger("Stop");
		StackManager.Instance.SpawnUIScreen("MoreAppsInstall", false, true);
		MoreAppsInstall.Instance.ScreenToVisible(GameName);
	}
}
