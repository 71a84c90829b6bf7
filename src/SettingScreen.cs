/*
 * Settings panel for music, sound, stopping in between and the more-apps button, registered as a
 * static Instance. The Start coroutine copies current values from AudioManager and ConstantData
 * onto the toggles, sets the more-apps badge and layout, and starts the why-free animation. Only
 * after 0.5s does it set IsInitalize. Toggle handlers write each choice to ConstantData or
 * AudioManager and to PlayerPrefs, and play a click only once IsInitalize is set. Buttons that
 * open other screens stop the why-free animation first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SettingScreen : MonoBehaviour
{
    /// <summary>
    /// Only the first copy's Awake assigns this, and the catalogue checks it for null before use.
    /// </summary>
    public static SettingScreen Instance;
    public Toggle MusicBtn;
	public Toggle SoundBtn;
	public Toggle StopBtwnBtn;
    public Toggle IsMoreAppBtn;
    /// <summary>
    /// Set while a rate tap is being handled, and cleared 1s later by enableRateClick.
    /// </summary>
    private bool rateClicked;
	private bool IsInitalize;
    public GameObject AlertForMoreApps;
    public GameObject ObjWhyItsFree;
    public Text RateUsTxt;

    // Use this for initialization
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    IEnumerator Start()
    {
        AlertForMoreApps.transform.parent.gameObject.SetActive(true);
        RateUsTxt.text = ConstantData.RateUSTxt;
		// The badge text becomes "1" once the catalogue's kids tab has been seen. The badge is
		// hidden once the parent tab was opened or MoreAppAlertBtn is 1.
		if (PlayerPrefs.GetInt("MoreAppKidsClicked", 0) == 1)
		{
            AlertForMoreApps.GetComponentInChildren<Text>().text = "1";
		}

        if (PlayerPrefs.GetInt("MoreAppParentClicked", 0) == 1 || PlayerPrefs.GetInt("MoreAppAlertBtn", 0) ==1)
        {
            AlertForMoreApps.SetActive(false);
		}
		// Setting isOn raises onValueChanged when the value changes. A handler below reached that
		// way plays no click, since IsInitalize is still false.
		if (AudioManager.Instance.isMusicEnabled)
		MusicBtn.isOn = true;
		else
		MusicBtn.isOn = false;

		if (AudioManager.Instance.isSoundEnabled)
		SoundBtn.isOn = true;
		else
		SoundBtn.isOn = false;

		if (ConstantData.StopBtwn)
		StopBtwnBtn.isOn = true;
		else
		StopBtwnBtn.isOn = false;

		if (ConstantData.IsMoreAppBtn)
		IsMoreAppBtn.isOn = true;
		else
		IsMoreAppBtn.isOn = false;

		// If this path changes, Find returns null and .gameObject throws. The coroutine then stops
		// before AnimStart, and IsInitalize stays false.
		GameObject SettingOptions = this.transform.Find("Setting_Content/SettingOptionMaskPanel/SettingOption").gameObject;
        SettingOptions.GetComponent<RectTransform>().sizeDelta = new Vector2(807,660);
        SettingOptions.transform.Find("btn_Share").gameObject.SetActive(true);
        AnimStart();
        // IsInitalize stays false for these 0.5s, so toggle events raised by the setup above play
        // no click.
        yield return new WaitForSeconds(0.5f);
		IsInitalize = true;
    }
    private void OnDisable()
    {
    }
    public void AnimStart()
    {
        if (ObjWhyItsFree != null)
            ObjWhyItsFree.GetComponent<Animator>().SetTrigger("Normal");
    }
    public void stopAnim()
    {
        if (ObjWhyItsFree != null)
            ObjWhyItsFree.GetComponent<Animator>().SetTrigger("Stop");
    }
    public void OnCloseButtonPressed()
    {
        if (InputController.canInput)
        {
			// Hides the badge's parent that Start activated, before popping the screen.
			AlertForMoreApps.transform.parent.gameObject.SetActive(false);
            StackManager.Instance.OnBackButtonPressed(false);
            AudioManager.Instance.PlayButtonClickSound();
        }
    }
    public void OnWhyItsFreeButtonPressed()
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			ObjWhyItsFree.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayButtonClickSound();
			Invoke("WhyitsFree", 0.3f);
		}
	}
	void Update()
	{
	}

	/// <summary>
	/// Unlike the catalogue's version, the spawned screen keeps its own sorting order.
	/// </summary>
	void WhyitsFree()
	{
		StackManager.Instance.SpawnUIScreen("WhyItsFree", false, true);
	}

    public void OnRateButtonPressed()
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
            AudioManager.Instance.PlayButtonClickSound();
            // rateClicked ignores further taps for 1s. OpenRateUS is invoked by name on
            // StackManager after 0.1s, but only with internet, while the 1s reset happens either
            // way.
            if (!rateClicked)
            {
                rateClicked = true;
                if (StackManager.Instance.isInternetAvailable())
                {
                    StackManager.Instance.Invoke("OpenRateUS", 0.1f);
                }
                Invoke("enableRateClick", 1f);
            }
        }
    }
    public void CheckMusicIsOn(Toggle Status)
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
			if (IsInitalize)
			{
				AudioManager.Instance.PlayButtonClickSound();
			}
            // PlayerPrefs stores 0 for on and 1 for off, here and in the other toggle handlers,
            // the reverse of the toggle's bool.
            if(Status.isOn)
            {
                PlayerPrefs.SetInt("isMusicEnabled", 0);
                AudioManager.Instance.SetMusicStatus(true);
            }
            else
            {
                PlayerPrefs.SetInt("isMusicEnabled", 1);
                AudioManager.Instance.SetMusicStatus(false);
            }
        }
        else
        {
            Status.SetIsOnWithoutNotify(AudioManager.Instance.isMusicEnabled);
        }
    }
    public void CheckSoundIsOn(Toggle Status)
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
			if (IsInitalize)
			{
				AudioManager.Instance.PlayButtonClickSound();
			}
            if (Status.isOn)
            {
                PlayerPrefs.SetInt("isSoundEnabled", 0);
                AudioManager.Instance.SetSoundStatus(true);
            }
            else
            {
                PlayerPrefs.SetInt("isSoundEnabled", 1);
                AudioManager.Instance.SetSoundStatus(false);
            }
        }
        else
        {
            Status.SetIsOnWithoutNotify(AudioManager.Instance.isSoundEnabled);
        }
    }
	public void CheckAllowStpBtwnIsOn(Toggle Status)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			if (IsInitalize)
			{
				AudioManager.Instance.PlayButtonClickSound();
			}
			if (Status.isOn)
			{
				ConstantData.StopBtwn = true;
				PlayerPrefs.SetInt("isAllowStopBetween", 0);
			}
			else
			{
				ConstantData.StopBtwn = false;
				PlayerPrefs.SetInt("isAllowStopBetween", 1);
			}
		}
		else
		{
			Status.SetIsOnWithoutNotify(ConstantData.StopBtwn);
		}
	}

    /// <summary>
    /// Shows or hides the main screen's more-apps button by toggling the parent of its alert badge.
    /// It stores 0 for on and 1 for off under IsMoreAppBtn.
    /// </summary>
    public void CheckIsMoreAppBtn(Toggle Status)
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
			if (IsInitalize)
			{
				AudioManager.Instance.PlayButtonClickSound();
			}
            if (Status.isOn)
            {
                Debug.LogError("On");
                ConstantData.IsMoreAppBtn = true;
                MainScreen.Instance.AlertMoreApps.transform.parent.gameObject.SetActive(true);
                PlayerPrefs.SetInt("IsMoreAppBtn", 0);
            }
            else
            {
                Debug.LogError("Off");
                MainScreen.Instance.AlertMoreApps.transform.parent.gameObject.SetActive(false);
                ConstantData.IsMoreAppBtn = false;
                PlayerPrefs.SetInt("IsMoreAppBtn", 1);

            }
        }
        else
        {
            Status.SetIsOnWithoutNotify(ConstantData.IsMoreAppBtn);
        }
    }
    public void OnBtnSelectShape()
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
            AudioManager.Instance.PlayButtonClickSound();
            // Unlike the teaching and visible mode buttons, this one leaves the why-free animation
            // running.
            StackManager.Instance.SpawnUIScreen("SelectShapes", false, true);
        }
    }
    public void OnBtnTeachModeSettings()
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
            stopAnim();
            AudioManager.Instance.PlayButtonClickSound();
            StackManager.Instance.SpawnUIScreen("TeachingMode", false, true);
        }
    }
    public void OnBtnVisibleMode()
    {
        if (InputController.canInput)
        {
            InputController.Instance.DisableInputForDelay(0.5f);
            stopAnim();
            AudioManager.Instance.PlayButtonClickSound();
            StackManager.Instance.SpawnUIScreen("VisibleMode", false, true);
        }
    }
	/// <summary>
	/// Stops the why-free animation, which MoreApps.OnDisable restarts through AnimStart when this
	/// screen is its sibling. Both more-apps badges are set to "1" before the catalogue is spawned.
	/// </summary>
	public void OnBtnMoreApps()
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			stopAnim();
			AudioManager.Instance.PlayButtonClickSound();
			AlertForMoreApps.GetComponentInChildren<Text>(true).text = "1";
			MainScreen.Instance.AlertMoreApps.GetComponentInChildren<Text>(true).text = "1";
			StackManager.Instance.SpawnUIScreen("MoreApps", false, true);
		}
	}

    void enableRateClick()
    {
        rateClicked = false;
    }
}
