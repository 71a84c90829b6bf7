using UnityEngine;
using System.Collections;
using System;

public class SharingOnMedia : MonoBehaviour {

	bool IsAppInstalled;

	string selectedSahringOption = string.Empty;


	string FBShareText = "Free game for kids that teaches colors and shapes through fun learning games! Download now. " + "\n";
	string WhatsappShareText = "Help your child learn to match colors and shapes in this amazing educational game. A fun and free challenge for preschoolers and kindergarteners! ";
	string TwitterShareText = "Free game for kids that teaches " + "#colors" + " and " + "#shapes" + " through fun learning games! Download now." + "\n ";

	string GmailSubject = "Free educational game for kids - thought you would like it!";
	string GmailShareText_1 = "Free game for kids that teaches colors and shapes through fun learning games! " + "\n\n";
	string GmailShareText_2 = "Best of all, Colors & Shapes absolutely free on iOS and Android, with no third party ads, paywalls, or other distractions." + "\n\n";
	string GmailShareText_3 = "Download now and see just how much your child can learn. ";

	string GeneralShareText = "Free game for kids that teaches colors and shapes through fun learning games! Download now ";

	string gameLink = string.Empty;
	
	void Start(){
		#if(UNITY_ANDROID)
		gameLink = "https://play.google.com/store/apps/details?id=com.lannolin.shapes.colors.toddler";
		#endif
	}

	public bool CheckForAppInstalled(string bundleID) {

		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject launchIntent = null;

		try {
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
		} catch (Exception ex) {
			Debug.LogError("Exception : " + ex);
		}

		if (launchIntent == null)
			return false;
		else
			return true;
	}

	public bool isInternetAvailable() {
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
			Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) {
			
			return true;
		}
		return false;
	}


	public void FacebookSharing() {
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StartCoroutine(FacebookShare());
		}
	}
	IEnumerator FacebookShare() {
		
		yield return new WaitForSeconds(0.3f);
		if (isInternetAvailable()) {
			IsAppInstalled = CheckForAppInstalled("com.facebook.katana");
			if (IsAppInstalled) {
				selectedSahringOption = "Facebook";
			} else {
				selectedSahringOption = "General";
			}
			StartCoroutine("ShareData", "com.facebook.katana");
		}
	}

	public void ShareOnWhatsapp() {
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StartCoroutine("WhatsappShare");
       
		}
	}
	IEnumerator WhatsappShare(){
		yield return new WaitForSeconds(0.2f);
		IsAppInstalled = CheckForAppInstalled("com.whatsapp");
		if (IsAppInstalled) {
			selectedSahringOption = "Whatsapp";
			StartCoroutine("ShareData", "com.whatsapp");
		} else if (isInternetAvailable()) {
			selectedSahringOption = "General";
			StartCoroutine("ShareData", "null");
		}
    
	}

	public void ShareOnTwitter() {
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StartCoroutine("TwitterShare");
		}
	}
	IEnumerator TwitterShare() {
		yield return new WaitForSeconds(0.2f);
		if (isInternetAvailable()) {
			IsAppInstalled = CheckForAppInstalled("com.twitter.android");
			if (IsAppInstalled) {
				selectedSahringOption = "Twitter";
			} else {
				selectedSahringOption = "General";
			}
			StartCoroutine("ShareData", "com.twitter.android");
		}
	}


	public void ShareOnGmail(){
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StartCoroutine("GmailShare");
		}
	}
	IEnumerator GmailShare(){
		yield return new WaitForSeconds(0.2f);
		if (isInternetAvailable()) {
			IsAppInstalled = CheckForAppInstalled("com.google.android.gm");
			if (IsAppInstalled) {
				selectedSahringOption = "Gmail";
			} else {
				selectedSahringOption = "General";
			}
			StartCoroutine("ShareData", "com.google.android.gm");
		}
	}

	public void GeneralShare(){
		if (InputController.canInput) {
			InputController.Instance.DisableInputForDelay(0.5f);
			AudioManager.Instance.PlayButtonClickSound();
			StartCoroutine("GeneralShareUpdate");
		}
	}
	IEnumerator GeneralShareUpdate(){
		yield return new WaitForSeconds(0.2f);
		if (isInternetAvailable()) {
			selectedSahringOption = "General";
			IsAppInstalled = false;
			StartCoroutine("ShareData", "null");
		}
	}

	IEnumerator ShareData(string PackageName){
		yield return new WaitForEndOfFrame();
		if(!Application.isEditor)
		{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");

		switch (selectedSahringOption) {
			case "Facebook":
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), FBShareText + gameLink);
				break;
			case "Whatsapp":
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), WhatsappShareText + gameLink);
				break;
			case "Twitter":
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), TwitterShareText +  gameLink);
				break;
			case "Gmail":
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), GmailSubject);
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GmailShareText_1 +  GmailShareText_2 +  GmailShareText_3 + gameLink);
				break;
			case "General":
				intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GeneralShareText + gameLink);
				break;
		}

		if (IsAppInstalled == true) {
			intentObject.Call<AndroidJavaObject>("setPackage", PackageName);
		}

		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		
		ca.Call("startActivity", intentObject);
		}
	}



}
