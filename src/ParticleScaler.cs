/*
 * Scales this UI object for the current screen shape and copies its scale to every descendant,
 * both at start and whenever ResolutionDetector raises its change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParticleScaler : MonoBehaviour
{
	public Vector3 wideScreenScale= Vector3.one;

	/// <summary>
	/// The parameter hides Component.transform, so the recursion walks the subtree it is given.
	/// Every descendant needs a RectTransform, or the scale assignment throws.
	/// </summary>
	public void ResolutionChange(Transform transform)
	{
		foreach (Transform child in transform)
		{
			child.GetComponent<RectTransform> ().localScale = this.GetComponent<RectTransform> ().localScale;
			if (child.childCount > 0)
			{
				ResolutionChange(child.transform);
			}
		}
	}
	void Start ()
	{
		UpdateResolution ();
		ResolutionChange(this.transform);
	}

	void OnEnable ()
	{
		// Subscribing here and unsubscribing in OnDisable means disabled objects are not rescaled.
		ResolutionDetector.OnResolutionChangedEvent += ResolutionDetector_OnResolutionChangedEvent;
	}

	void ResolutionDetector_OnResolutionChangedEvent (Vector2 obj)
	{
        UpdateResolution ();
		ResolutionChange(this.transform);
	}

	void OnDisable ()
	{
		ResolutionDetector.OnResolutionChangedEvent -= ResolutionDetector_OnResolutionChangedEvent;	
	}    

	void UpdateResolution()
	{
		switch (ResolutionDetector.Instance.screenType)
		{
		case ScreenType.Tall:
			// For example, an AspectRatio of 2.0 gives 1.25 on every axis.
			float scale= ResolutionDetector.Instance.AspectRatio / 1.6f;
			transform.localScale = new Vector3 (scale, scale, scale);
			break;
		case ScreenType.Wide:
		case ScreenType.Normal:
			transform.localScale = wideScreenScale;
			break;
		}
	}
}
