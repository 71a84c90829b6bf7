/*
 * Works out the screen's shape from Screen.width and Screen.height: AspectRatio is width over
 * height, and the screen is Tall above 1.6 (where ScreenScale's AspectRatio / 1.6 grows past 1),
 * Wide below 1.5 (the tablet shape the modes lay out smaller) and Normal in between. Each frame it
 * checks the size again and raises OnResolutionChangedEvent with the new size when it has changed.
 */
using System;
using UnityEngine;

public class ResolutionDetector : Singleton<ResolutionDetector>
{
	public ScreenType screenType;
	public float AspectRatio;
	public static event Action<Vector2> OnResolutionChangedEvent;
	Vector2 screenSize;

	void Awake()
	{
		Detect();
	}

	void Update()
	{
		if (Screen.width != screenSize.x || Screen.height != screenSize.y)
		{
			Detect();
			if (OnResolutionChangedEvent != null)
			{
				OnResolutionChangedEvent(screenSize);
			}
		}
	}

	void Detect()
	{
		screenSize = new Vector2(Screen.width, Screen.height);
		AspectRatio = screenSize.x / screenSize.y;
		if (AspectRatio > 1.6f)
		{
			screenType = ScreenType.Tall;
		}
		else if (AspectRatio < 1.5f)
		{
			screenType = ScreenType.Wide;
		}
		else
		{
			screenType = ScreenType.Normal;
		}
	}
}
