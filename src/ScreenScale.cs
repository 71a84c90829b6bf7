/*
 * Sets this object's scale from ResolutionDetector's screen type at start, on every
 * resolution-change event while enabled, and whenever callResoUpdater is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenScale : MonoBehaviour
{
	public Vector3 wideScreenScale= Vector3.one;

	void Start ()
	{
		UpdateResolution ();
    }

    void OnEnable ()
	{
		ResolutionDetector.OnResolutionChangedEvent += ResolutionDetector_OnResolutionChangedEvent;
	}

	void ResolutionDetector_OnResolutionChangedEvent (Vector2 obj)
	{
        UpdateResolution ();
	}

	void OnDisable ()
	{
		ResolutionDetector.OnResolutionChangedEvent -= ResolutionDetector_OnResolutionChangedEvent;	
	}

    public void callResoUpdater()
    {
        UpdateResolution();
    }

	void UpdateResolution()
	{
		switch (ResolutionDetector.Instance.screenType)
		{
		case ScreenType.Tall:
			// For example, an AspectRatio of 2.4 gives 1.5 on x and y while z stays 1. Screen
			// types other than the three listed leave the scale unchanged.
			float scale= ResolutionDetector.Instance.AspectRatio /1.6f;
			transform.localScale = new Vector3 (scale, scale, 1);
			break;
		case ScreenType.Wide:
		case ScreenType.Normal:
			transform.localScale = wideScreenScale;
			break;
		}
	}
}
