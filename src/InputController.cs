/*
 * Says whether the player's taps count. Screens check canInput before acting and lock input for a
 * moment with DisableInputForDelay, so one tap can't start two things. isLoading is raised by the
 * main screen for its first seconds; the device's back key waits for it too.
 */
using UnityEngine;

public class InputController : Singleton<InputController>
{
	public static bool canInput = true;
	public static bool isLoading;

	void Awake()
	{
		canInput = true;
	}

	/// <summary>
	/// Locks input until EnableInput is called.
	/// </summary>
	public void DisableInput()
	{
		CancelInvoke("EnableInput");
		canInput = false;
	}

	public void EnableInput()
	{
		CancelInvoke("EnableInput");
		canInput = true;
	}

	/// <summary>
	/// Locks input for this many seconds from now, replacing any lock timer already running.
	/// </summary>
	public void DisableInputForDelay(float delay)
	{
		DisableInput();
		Invoke("EnableInput", delay);
	}
}
