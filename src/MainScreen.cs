/*
 * Drives the main menu screen. On first start it registers itself on the screen stack, plays the
 * logo trigger and sound, blocks input while the intro runs, and shows or hides the six mode
 * buttons from ConstantData flags. Each time it is enabled it schedules menu music, a repeating
 * random idle animation on the mode buttons and a looping pair of butterflies, and refreshes the
 * showcase button from the sticker, toy and stamp XML documents. Every mode handler follows one
 * path: check InputController.canInput, block input, trigger the press animation, then run a
 * coroutine that shows the leaves, waits one second, switches music and spawns the mode screen by
 * name. The more-apps button works as press-and-hold: pointer down starts a three-second fill, and
 * an early release cancels it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public class MainScreen : Singleton<MainScreen> {
	/// <summary>
	/// Addressed by position, so slots 0 to 5 must hold, in order, the trace, create-shape,
	/// match-shape, fill-color, pair and learn-color buttons; CheckVisibility and BoardMenuBtnAnim
	/// index them directly and throw if fewer than six are set.
	/// </summary>
	public List<GameObject> ModeBtn = new List<GameObject>();	
	GameObject leftButterfly, rightButterfly;
	public AudioClip LogoSound;
	/// <summary>
	/// Lets CheckShowcaseBtn skip the crane animation on the first enable, because Start already
	/// schedules it then.
	/// </summary>
	bool Firstlaunch = true;
	public GameObject ShowCaseBtn;
	public GameObject AlertMoreApps;
	/// <summary>
	/// Guards OnMoreAppBtnPointerDown against restarting the hold sequence while one is running;
	/// SetDisable clears it.
	/// </summary>
	bool isMoreAppScreenOpen;
	public GameObject Loading1;
	public GameObject Loading2;
	public GameObject ToyHome;
	public GameObject blackBg;
	public GameObject Logo;
	
	void Awake() 
	{
		// Input starts out in loading state; DisableLoadingForInputController clears this three
		// seconds after Start.
		InputController.isLoading = true;
		// Runs only while FruitBlastUpdate is unset or 0: it sets the key to 1 and deletes the
		// stored more-apps flags, so the badge logic in Start begins from its defaults.
		if (PlayerPrefs.GetInt("FruitBlastUpdate", 0) == 0)
		{
			PlayerPrefs.SetInt("FruitBlastUpdate", 1);
			PlayerPrefs.DeleteKey("MoreAppKidsClicked");
			PlayerPrefs.DeleteKey("MoreAppParentClicked");
			PlayerPrefs.DeleteKey("MoreAppAlertBtn");
			PlayerPrefs.DeleteKey("IsMoreAppBtn");
		}
	}
	
	void Start()
	{ 
		// Makes this screen the stack top, which PlayClip checks by name before it plays the logo
		// sound.
		StackManager.Instance.PushScreen(this.gameObject);
		GiraffeMainScreen.instance.StartCoroutine("GiraffePainting");
		Logo.GetComponent<Animator>().SetTrigger("LogoAnim");
		StartCoroutine(PlayClip(LogoSound,0.1f));
		// Input is blocked for two seconds while the logo plays, the crane animation starts as
		// that lock ends, and isLoading stays set for one more second.
		InputController.Instance.DisableInputForDelay(2f);
		MainScreen_Anim.instance.Invoke("StartAnim_Crain",2f);
		Invoke("DisableLoadingForInputController",3f);
		if(ConstantData.IsMoreAppBtn)
		{
			AlertMoreApps.transform.parent.gameObject.SetActive(true);
		}
		else
		{
			AlertMoreApps.transform.parent.gameObject.SetActive(false);
		}
		// A stored kids click changes the badge text to 1, and a parent click or alert-button flag
		// hides the badge entirely.
		if(PlayerPrefs.GetInt("MoreAppKidsClicked",0) == 1)
		{
			AlertMoreApps.GetComponentInChildren<Text>(true).text = "1";
		}
		
		if(PlayerPrefs.GetInt("MoreAppParentClicked",0) == 1 || PlayerPrefs.GetInt("MoreAppAlertBtn",0) == 1)
			AlertMoreApps.SetActive(false);
		
		// Argument order must match the ModeBtn slot order.
		CheckVisibility(ConstantData.isTraceModeVisible,ConstantData.isCreateShapeModeVisible,ConstantData.isMatchShapeModeVisible,ConstantData.isFillColorModeModeVisible,ConstantData.isPairModeVisible,ConstantData.isLearnColorModeVisible);
	}

	void DisableLoadingForInputController()
	{
		InputController.isLoading = false;
	}
	
	public void CheckVisibility(bool TraceShape, bool CreateShape, bool MatchShape, bool FillColor,bool CreatePairOFColor,bool LearnColor)
	{
		ModeBtn[0].SetActive(TraceShape);
		ModeBtn[1].SetActive(CreateShape);
		ModeBtn[2].SetActive(MatchShape);
		ModeBtn[3].SetActive(FillColor);
		ModeBtn[4].SetActive(CreatePairOFColor);
		ModeBtn[5].SetActive(LearnColor);
	}
	
	void OnEnable()
	{
		// OnEnable also runs on every reactivation, so these timers restart each time the menu
		// returns; OnDisable cancels the music and button-animation invokes.
		Invoke("StartMusic", 0.3f);
		StartCoroutine(CheckShowcaseBtn());
		// After four seconds, one random mode button gets its idle trigger every two seconds.
		InvokeRepeating("BoardMenuBtnAnim",4f,2f);
	}

	IEnumerator CheckShowcaseBtn()
	{
		// The zero-second wait defers the check to a later frame instead of doing it during
		// OnEnable.
		yield return new WaitForSeconds(0f);
		// The showcase shows if any of the three collections has at least one child node; for
		// example, one sticker with no toys or stamps is enough.
		if(GameDataManager.Instance.xDocStickers.Element("StickerData").Nodes().Count() != 0 || GameDataManager.Instance.xDocToys.Element("ToyData").Nodes().Count() != 0 || GameDataManager.Instance.xdocStamp.Element("StampCollection").Nodes().Count() != 0)
		{
			ShowCaseBtn.SetActive(true);
		}
		else
		{
			ShowCaseBtn.SetActive(false);
		}

		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		startSpineAgain();
		// On the first enable only the flag is cleared, because Start schedules StartAnim_Crain at
		// two seconds; later re-enables start the crane right away.
		if(Firstlaunch)
		{
			Firstlaunch = false;
		}
		else
		{
			MainScreen_Anim.instance.StartAnim_Crain();
		}
	}
	

	
	void OnDisable()
	{
		// The butterflies only exist 0.8 s or more after an enable (0.3 s music delay plus 0.5 s
		// wait), so both may still be null here.
		if(rightButterfly != null)
			Destroy(rightButterfly.gameObject);
		if(leftButterfly != null)
			Destroy(leftButterfly.gameObject);
		CancelInvoke("StartMusic");
		CancelInvoke("BoardMenuBtnAnim");
		StopCoroutine("ButterflyAnimation");
		// Both GameUIController counters are reset whenever the menu is hidden.
		GameUIController.Instance.LevelCompleteCount = 0;
		GameUIController.Instance.lastCompleteScreen = 0;
	}

	public void StartMusic()
	{
		if (AudioManager.Instance.isMusicEnabled) {
			StartCoroutine (BgmusicChange.instance.MainMenuMusic ());			
		} 

		StartCoroutine (ButterflyAnimation ());
	}

	/// <summary>
	/// Spawns the left butterfly after 0.5 s and the right one after 3 s more, starts setVal on
	/// each after a further 5 s and 3 s, then starts a new run of itself, so one cycle lasts 11.5
	/// s.
	/// </summary>
	IEnumerator ButterflyAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		leftButterfly = Instantiate(Resources.Load("Prefabs/GamePlayPrefab/butterfly_parent_main")) as GameObject;
		// The Animator stays off while the instance is reparented and placed, then is turned on
		// again; the anchored position reuses the world x and y with z set to 0.
		leftButterfly.GetComponent<Animator>().enabled = false;
		leftButterfly.transform.SetParent(transform);
		leftButterfly.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(leftButterfly.transform.position.x, leftButterfly.transform.position.y, 0);
		leftButterfly.name = "leftButterfly";
		leftButterfly.GetComponent<Animator>().enabled = true;
		leftButterfly.GetComponent<ButterflyAnim>().mainMenuButterFly("left");
		yield return new WaitForSeconds(3f);
		rightButterfly = Instantiate(Resources.Load("Prefabs/GamePlayPrefab/butterfly_parent_main")) as GameObject;
		rightButterfly.GetComponent<Animator>().enabled = false;
		rightButterfly.transform.SetParent(transform);
		rightButterfly.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rightButterfly.transform.position.x, rightButterfly.transform.position.y, 0);
		rightButterfly.name = "rightButterfly";
		rightButterfly.GetComponent<Animator>().enabled = true;
		rightButterfly.GetComponent<ButterflyAnim>().mainMenuButterFly("right");
		yield return new WaitForSeconds(5f);
		// Guards against an instance destroyed in the meantime, for example by OnDisable.
		if(leftButterfly != null)
			leftButterfly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
		yield return new WaitForSeconds(3f);
		if(rightButterfly != null)
			rightButterfly.GetComponent<ButterflyAnim>().StartCoroutine("setVal");
		StartCoroutine (ButterflyAnimation());
	}

	/// <summary>
	/// BtnObject may be null here, which skips the press animation; the other mode handlers
	/// dereference it without a check.
	/// </summary>
	public void OnTrace(GameObject BtnObject = null)
	{
		if (InputController.canInput)
		{
			// Each mode uses its own lock length, from 1.5 s for create-shape up to 4.8 s for
			// fill-color.
			InputController.Instance.DisableInputForDelay(4f);
			if(BtnObject != null)
				BtnObject.GetComponent<Animator> ().SetTrigger ("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadTraceMode());
		}
	}
	
	/// <summary>
	/// All six loaders use this order: the leaves transition first, then after one second the
	/// gameplay music and the named mode screen.
	/// </summary>
	public IEnumerator LoadTraceMode()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode1-TraceMode",false,true);
	}

	public void OnMakeShape(GameObject BtnObject)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(1.5f);
			BtnObject.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadMakeShapeMode());
		}
	}
	
	IEnumerator LoadMakeShapeMode()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode2-CreateShape",false,true);
	}

	public void OnMatchShape(GameObject BtnObject)
	{
		if (InputController.canInput)
		{
			// Unlike the other modes, this one uses DisableInput rather than a timed lock.
			InputController.Instance.DisableInput();
			BtnObject.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadMatchShape());
		}
	}
	
	IEnumerator LoadMatchShape()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode3-MatchTheShape",false,true);
	}
	
	public void OnFillColor(GameObject BtnObject)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(4.8f);
			BtnObject.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadFillColor());
		}
	}
	
	IEnumerator LoadFillColor()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode4-FillColors",false,true);

	}
	
	public void OnCreatePair(GameObject BtnObject)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(4.5f);
			BtnObject.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadCreatePair());
		}
	}
	
	IEnumerator LoadCreatePair()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode5-CreatePairs",false,true);
		
	}
	public void OnLearnColor(GameObject BtnObject)
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(4.5f);
			BtnObject.GetComponent<Animator>().SetTrigger("Pressed");
			AudioManager.Instance.PlayGameplayClickSound();
			StartCoroutine(LoadLearnColor());
		}
	}
	IEnumerator LoadLearnColor()
	{
		GameUIController.Instance.ShowLeaves();
		yield return new WaitForSeconds(1f);
		BgmusicChange.instance.startGamePlayMusic();
		StackManager.Instance.SpawnUIScreen("Mode6-SelectColorObj",false,true);
	}
	/// <summary>
	/// Called from CheckShowcaseBtn on every enable, after two end-of-frame waits.
	/// </summary>
	public void startSpineAgain()
	{
		GiraffeMainScreen.instance.StartGiraffe();
	}
	
	public void OnSettingsButtonPressed()
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StackManager.Instance.SpawnUIScreen("GrownUpScreen",false,true);
		}
	}
	
	public void OnShowcaseButtonPressed()
	{
		if (InputController.canInput)
		{
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StackManager.Instance.SpawnUIScreen("Showcase",false,true);
		}	
	}
	
	void BoardMenuBtnAnim()
	{
		// The integer Range excludes 6, giving indices 0 to 5; if a hidden button is picked, that
		// tick does nothing.
		int RandInt = UnityEngine.Random.Range(0,6);
		if(ModeBtn[RandInt].activeInHierarchy)
		{
			ModeBtn[RandInt].GetComponent<Animator>().SetTrigger("Idol");
		}
	}	
	
	public void OnMoreAppBtnPointerDown()
	{
		// Raises the black background to sorting order 4 and the button's canvas to 5, starts a
		// three-second fill on Loading2, and schedules LoadMoreApps for the same moment.
		if(!isMoreAppScreenOpen)
		{
			isMoreAppScreenOpen = true;
			// Cancels a popup left pending by a previous release, so it cannot cut the new hold
			// short.
			if(IsInvoking("InvokeMoreAppPopUp"))
			{
				CancelInvoke("InvokeMoreAppPopUp");
			}
			Invoke("LoadMoreApps",3f);
			blackBg.GetComponent<Canvas>().sortingOrder = 4;
			AlertMoreApps.transform.parent.parent.GetComponent<Canvas>().sortingOrder = 5;
			AlertMoreApps.transform.parent.parent.GetComponent<Animator>().SetTrigger("Pressed");
			Loading1.SetActive(true);
			Loading2.SetActive(true);
			blackBg.SetActive(true);
			// On completion the loaders and background are hidden and the fill is reset to 0 for
			// the next press.
			Loading2.GetComponent<Image>().DOFillAmount(1f,3f).OnComplete(()=> 
			{
				Loading2.gameObject.SetActive(false);
				Loading1.SetActive(false);
				blackBg.SetActive(false);
				Loading2.GetComponent<Image>().fillAmount = 0;
			});
		}
	}
	
	public void OnMoreAppBtnPointerUp()
	{
		// A release schedules the cancel 0.2 s later and clears the guards 1 s later; for example,
		// a release after one second stops the fill at 1.2 s and allows a new press at 2 s.
		if(!IsInvoking("InvokeMoreAppPopUp"))
		{
			Invoke("InvokeMoreAppPopUp",0.2f);
			Invoke("SetDisable",1f);
		}
	}
	
	void InvokeMoreAppPopUp()
	{
		// Stops the fill tween, cancels the pending load and returns the button to sorting order
		// 2; the black background stays only if LoadMoreApps already ran.
		Loading2.GetComponent<Image>().DOKill();
		CancelInvoke("LoadMoreApps");
		Loading2.GetComponent<Image>().fillAmount = 0;
		Loading1.SetActive(false);
		Loading2.SetActive(false);
		AlertMoreApps.transform.parent.parent.GetComponent<Canvas>().sortingOrder = 2;
		AlertMoreApps.transform.parent.parent.GetComponent<Animator>().SetTrigger("NextHighlight");
		if(!ConstantData.MoreAPPLoaded)
			blackBg.SetActive(false);
		CancelInvoke("LoadMoreApps");
	}
	
	void LoadMoreApps()
	{
		// Fires only when the hold lasted the full three seconds; MoreAPPLoaded prevents a second
		// spawn until SetDisable clears it two seconds later.
		if(!ConstantData.MoreAPPLoaded)
		{
			isMoreAppScreenOpen = true;
			ConstantData.MoreAPPLoaded = true;
			AudioManager.Instance.PlayButtonClickSound();
			AlertMoreApps.GetComponentInChildren<Text>(true).text = "1";
			Invoke("SetDisable",2f);
			
			AlertMoreApps.transform.parent.parent.GetComponent<Animator>().SetTrigger("NextHighlight");
			AlertMoreApps.transform.parent.parent.GetComponent<Canvas>().sortingOrder = 2;
			blackBg.GetComponent<Canvas>().sortingOrder = 7;
			// The MoreApps screen gets sorting order 8, above the black background at 7, which is
			// hidden 0.15 s later.
			StackManager.Instance.SpawnUIScreen("MoreApps",false,true).GetComponent<Canvas>().sortingOrder = 8;
			Invoke("DeactiveBlackBg",0.15f);
		}
	}
	
	void DeactiveBlackBg()
	{
		blackBg.SetActive(false);
	}

	void SetDisable()
	{
		isMoreAppScreenOpen = false;
		ConstantData.MoreAPPLoaded = false;
	}

	public IEnumerator PlayClip(AudioClip CurrentClip,float Delay = 0)
	{
		// Plays only if sound is on and this screen is the stack top, checked before any delay; a
		// Delay of 0 plays at once without yielding.
		if(AudioManager.Instance.isSoundEnabled && StackManager.Instance.PeekScreen().name == "MainScreen")
		{
			if(Delay != 0)
			{
				yield return new WaitForSeconds(Delay);
				GetComponent<AudioSource>().PlayOneShot(CurrentClip);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(CurrentClip);
			}
		}
	}


}
