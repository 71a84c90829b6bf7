/*
 * The stack of screens on the canvas that holds MainScreen, with the main screen at the bottom.
 * SpawnUIScreen loads a screen's view from Resources/Prefabs/Screens/<name>, puts it on that canvas
 * under its own name (so screens find each other by name) and pushes it. A gameplay screen (one
 * with a GamePlayClose bar) covers the whole canvas, so the screens under it are deactivated until
 * it is popped. OnBackButtonPressed destroys the top screen and shows the one below again. The
 * device's back key closes the top screen while input is free: a gameplay screen as its close bar
 * does when slid to its end (so the mode tidies up), any other through OnBackButtonPressed. The
 * bottom screen is never popped. It also tells whether the device is online and opens the store
 * page for a rating.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StackManager : Singleton<StackManager>
{
	List<GameObject> screens = new List<GameObject>();

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && InputController.canInput && !InputController.isLoading)
		{
			GameObject top = PeekScreen();
			if (screens.Count < 2)
			{
				return;
			}
			Transform closeBar = top.transform.Find("GamePlayClose/Slider");
			if (closeBar != null)
			{
				Slider slider = closeBar.GetComponent<Slider>();
				slider.value = slider.maxValue;
			}
			else
			{
				OnBackButtonPressed(false);
			}
		}
	}

	public void PushScreen(GameObject screen)
	{
		screens.Add(screen);
	}

	/// <summary>
	/// The top screen, or null when the stack is empty. Screens that destroyed themselves are
	/// dropped first.
	/// </summary>
	public GameObject PeekScreen()
	{
		screens.RemoveAll(screen => screen == null);
		return screens.Count > 0 ? screens[screens.Count - 1] : null;
	}

	/// <summary>
	/// Takes the top screen off the stack and returns it, leaving it as it is; the bottom screen
	/// stays, and then this returns null.
	/// </summary>
	public GameObject PopScreeen()
	{
		GameObject top = PeekScreen();
		if (screens.Count < 2)
		{
			return null;
		}
		screens.RemoveAt(screens.Count - 1);
		return top;
	}

	/// <summary>
	/// Loads the view at a Resources path and returns it named without "(Clone)", unparented; it
	/// is pushed only when addToStack is set.
	/// </summary>
	public GameObject SpawnPrefabFromResources(string path, bool addToStack)
	{
		GameObject spawned = Instantiate(Resources.Load(path)) as GameObject;
		spawned.name = spawned.name.Replace("(Clone)", string.Empty);
		if (addToStack)
		{
			PushScreen(spawned);
		}
		return spawned;
	}

	/// <summary>
	/// Every caller passes false for reuseExisting: each call makes a new screen.
	/// </summary>
	public GameObject SpawnUIScreen(string screenName, bool reuseExisting, bool addToStack)
	{
		GameObject screen = SpawnPrefabFromResources("Prefabs/Screens/" + screenName, false);
		screen.name = screenName;
		screen.transform.SetParent(MainScreen.Instance.transform.parent, false);
		if (screen.transform.Find("GamePlayClose") != null)
		{
			foreach (GameObject below in screens)
			{
				below.SetActive(false);
			}
		}
		if (addToStack)
		{
			PushScreen(screen);
		}
		return screen;
	}

	/// <summary>
	/// Pops and destroys the top screen. The screen below is shown again unless isReplaced says
	/// another screen is about to take the popped one's place.
	/// </summary>
	public void OnBackButtonPressed(bool isReplaced)
	{
		GameObject top = PopScreeen();
		if (top == null)
		{
			return;
		}
		Destroy(top);
		if (!isReplaced)
		{
			PeekScreen().SetActive(true);
		}
	}

	public bool isInternetAvailable()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void OpenRateUS()
	{
		if (isInternetAvailable())
		{
			Application.OpenURL(ConstantData.RATE_US_URL);
		}
	}
}
