/*
 * Keeps the music and sound settings, saved in PlayerPrefs under isMusicEnabled and isSoundEnabled
 * with 0 for on (as the settings screen writes them), and tells listeners when music is switched on
 * or off. The button and gameplay clicks play through this object's AudioSource, and only while
 * sound is on.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : Singleton<AudioManager>
{
	public bool isMusicEnabled = true;
	public bool isSoundEnabled = true;
	public AudioClip ButtonClick;
	public AudioClip GameplayClick;

	public event Action<bool> OnMusicStatusChangedEvent;

	void Awake()
	{
		isMusicEnabled = PlayerPrefs.GetInt("isMusicEnabled", 0) == 0;
		isSoundEnabled = PlayerPrefs.GetInt("isSoundEnabled", 0) == 0;
	}

	/// <summary>
	/// Saves the choice; listeners hear of it only when it differs from the current state.
	/// </summary>
	public void SetMusicStatus(bool status)
	{
		PlayerPrefs.SetInt("isMusicEnabled", status ? 0 : 1);
		PlayerPrefs.Save();
		if (isMusicEnabled == status)
		{
			return;
		}
		isMusicEnabled = status;
		if (OnMusicStatusChangedEvent != null)
		{
			OnMusicStatusChangedEvent(status);
		}
	}

	/// <summary>
	/// A music toggle passes its new state.
	/// </summary>
	public void ToggleMusicStatus(bool status)
	{
		SetMusicStatus(status);
	}

	public void SetSoundStatus(bool status)
	{
		isSoundEnabled = status;
		PlayerPrefs.SetInt("isSoundEnabled", status ? 0 : 1);
		PlayerPrefs.Save();
	}

	public void PlayButtonClickSound()
	{
		if (isSoundEnabled)
		{
			GetComponent<AudioSource>().PlayOneShot(ButtonClick);
		}
	}

	public void PlayGameplayClickSound()
	{
		if (isSoundEnabled)
		{
			GetComponent<AudioSource>().PlayOneShot(GameplayClick);
		}
	}
}
