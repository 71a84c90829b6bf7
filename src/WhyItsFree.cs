/*
 * Shows the share section and sets the Scroll area's position and size on start. When disabled, it
 * restarts the animation of whichever screen lies beneath it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WhyItsFree : MonoBehaviour {
    
	void Start () {
		transform.Find ("WhyFree-Contain/Share").gameObject.SetActive (true);
		transform.Find ("WhyFree-Contain/Scroll").GetComponent<RectTransform> ().anchoredPosition3D = new Vector3(5.5f,51f,0f);
		transform.Find ("WhyFree-Contain/Scroll").GetComponent<RectTransform> ().sizeDelta = new Vector2(704f,322f);
	}

	/// <summary>
	/// SettingScreen animates only when it is a sibling and no MoreApps sibling exists. Otherwise
	/// MoreApps animates, if present.
	/// </summary>
	void OnDisable(){
		if (transform.parent.transform.Find ("SettingScreen")&& !transform.parent.transform.Find ("MoreApps")) {
			SettingScreen.Instance.AnimStart ();
		} else if (transform.parent.transform.Find ("MoreApps")) {
			MoreApps.instance.animStart ();
		}
	}

	public void OnCloseButtonPressed(){
        if (InputController.canInput)
        {
            StackManager.Instance.OnBackButtonPressed(false);
            AudioManager.Instance.PlayButtonClickSound();
        }
    }	
}
