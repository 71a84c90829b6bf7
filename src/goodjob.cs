/*
 * Plays the good-job celebration. Awake starts a lead-in sound and the toy-sticker music. Start
 * raises the good_job canvas, runs the lion animation after 1.3 seconds, lowers the canvas 0.9
 * seconds later while the rabbit dances and fireworks loop, then slides the next button in after
 * two more seconds. Disabling the object puts the rabbit back in its normal position.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class goodjob : MonoBehaviour
{
	public AudioClip BeforeGoodJobSound;
	public AudioClip GoodJobVoice;
	public AudioClip FireWork;

	private void Awake ()
	{
		StartCoroutine (PlayClip (BeforeGoodJobSound));
        StartCoroutine(BgmusicChange.instance.ToyStickerBgMusic());
	}
    
	IEnumerator Start ()
	{
        // A higher sorting order draws this canvas over canvases with lower orders while the lion
        // animation starts; it drops back to 2 afterwards.
        transform.Find("good_job").GetComponent<Canvas>().sortingOrder = 5;       
		yield return new WaitForSeconds (1.3f);
		StartCoroutine (GamePlay_Lion.Instance.GoodJobAnimation ());
		yield return new WaitForSeconds (0.9f);
        transform.Find("good_job").GetComponent<Canvas>().sortingOrder = 2;       
        StartCoroutine (RabbitMoving.instance.RabbitDanceOnComplete ());

		StartCoroutine (PlayClipLooping (FireWork));

		yield return new WaitForSeconds (2f);
        
		transform.parent.Find ("GamePlayClose/NextButton").transform.DOLocalMoveY (-275, 0.2f, true).SetEase (Ease.Linear);
	}

	private void OnDisable ()
	{
		RabbitMoving.instance.OnNormalPos ();
	}

	IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
	{
		if (AudioManager.Instance.isSoundEnabled) {
			if (Delay != 0) {
				yield return new WaitForSeconds (Delay);
				GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			} else {
				GetComponent<AudioSource> ().PlayOneShot (CurrentClip);
			}
		}
	}

	/// <summary>
	/// Unlike PlayClip, assigns the clip to the source and sets it looping, so the fireworks repeat
	/// instead of playing once.
	/// </summary>
	IEnumerator PlayClipLooping(AudioClip CurrentClip)
	{
		yield return new WaitForSeconds (0f);
		if (AudioManager.Instance.isSoundEnabled) {
			GetComponent<AudioSource> ().clip = CurrentClip;
			GetComponent<AudioSource> ().Play ();
			GetComponent<AudioSource> ().loop = true;
		}
	}
}
