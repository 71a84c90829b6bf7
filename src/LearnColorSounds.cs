/*
 * Plays color-named audio clips, assigned in the Inspector, through the AudioSource on this
 * GameObject. Awake keeps the first instance as a shared static reference. LastColorSound is a
 * coroutine, so it needs StartCoroutine to run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class LearnColorSounds : MonoBehaviour 
{

	public static LearnColorSounds instance;

	public AudioClip TouchRed, TouchGreen, TouchYellow, TouchBlue, TouchOrange, TouchPurple, TouchPink, TouchBrown, TouchWhite, TouchBlack, TouchGray;

	public AudioClip CollectRed, CollectGreen, CollectYellow, CollectBlue, CollectOrange, CollectPurple, CollectPink, CollectBrown, CollectWhite, CollectBlack, CollectGray;

	[Header ("Sound - ColorSoundMode :")]
	public AudioClip ColorSound;
	public AudioClip Red, Green,Yellow, Blue,Orange,Purple, Pink, Brown;

	void Awake()
	{
		// Only the first Awake sets the reference; later copies leave it unchanged and are not
		// destroyed.
		if (instance == null) 
		{
			instance = this;
		} 
	}

	public IEnumerator LastColorSound(string ColorName)
	{
		AudioClip currentClip = null;
		// Matching is case-sensitive, and any other name, including White, Black or Gray, plays
		// nothing here and leaves currentClip null.
		switch (ColorName) 
		{
		case "Yellow":
			currentClip = Yellow;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Purple":
			currentClip = Purple;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Red":
			currentClip = Red;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Orange":
			currentClip = Orange;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Brown":
			currentClip = Brown;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Blue":
			currentClip = Blue;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Green":
			currentClip = Green;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		case "Pink":
			currentClip = Pink;
			GetComponent<AudioSource> ().PlayOneShot (currentClip);
			break;
		}
		// Waits the clip length plus 0.1 s so ColorSound starts after it ends; for example, a 1.5
		// s clip gives 1.6 s, and no match gives 0.1 s.
		yield return new WaitForSeconds ((currentClip != null ? currentClip.length : 0f) + 0.1f);
		GetComponent<AudioSource> ().PlayOneShot (ColorSound);
	}
}
