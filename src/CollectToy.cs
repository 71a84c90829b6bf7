/*
 * Runs the gift reveal: Start picks a random toy sprite, hides it at zero scale, shows a tap hint,
 * turns input back on and schedules OpenGiftBox so the box opens by itself if the player does not
 * tap it. A tap and the timer both go through giftBoxClick. Its InputController and
 * ConstantData.isGiftBoxPressed checks let the box open only once. It then starts the ToyParticle
 * celebration and adds the toy to the XML collection before saving. Losing focus or pausing
 * reschedules an automatic opening that is still pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using System.Xml.Linq;

public class CollectToy : MonoBehaviour
{
	GameObject ToyObj;
	GameObject ToyParent;
	GameObject ClickHint;
	GameObject Confetti;
	GameObject HandParent;
	public GameObject Header;
	/// <summary>
	/// Set once the box opens; GamePauseOrFocus reads it to decide whether a pending automatic
	/// opening may be rescheduled.
	/// </summary>
	private bool BoxOpened;

	[Header ("GiftSound")]
	public AudioClip TapGift;
	public AudioClip GiftBoxOpen;
	public AudioClip AudianceCheers;
	public AudioClip wow;
    
	private void OnEnable ()
	{
		StartCoroutine (ChangeBGMusic ("toGift"));
	}

	/// <summary>
	/// When music is enabled, fades the background source down to 0.3 over 0.6 seconds, restarts it
	/// looping after 0.5 seconds, then fades it back to full volume.
	/// </summary>
	IEnumerator ChangeBGMusic (string str)
	{
		if (AudioManager.Instance.isMusicEnabled) {
			BgmusicChange.BgSource.DOFade (0.3f, 0.6f).SetEase (Ease.Linear);
			yield return new WaitForSeconds (0.5f);
			BgmusicChange.BgSource.loop = true;
			BgmusicChange.BgSource.Play ();
			BgmusicChange.BgSource.DOFade (1.0f, 0.6f).SetEase (Ease.Linear);
		}
    
	}
    
    IEnumerator Start()
        {
        StartCoroutine(BgmusicChange.instance.ToyStickerBgMusic());
        // Input stays off through the intro waits, 0.3 + 0.3 + 0.9 = 1.5 seconds, so the box
        // cannot be tapped before the toy sprite is set up.
        InputController.Instance.DisableInput ();  

        HandParent = transform.Find ("HandclickParent").gameObject;
        RabbitStickerAndGift.instance.Invoke("RabbitForGiftScreen", 0.5f);
        yield return new WaitForSeconds(0.3f);
		GamePlay_Lion.Instance.IdleForSTICKERandGIFT(); 
        yield return new WaitForSeconds(0.3f);
        // The int overload of Random.Range excludes the upper bound, so ToyNumber is 1 to 25 and
        // names a sprite under Textures/Toys.
        int ToyNumber = Random.Range(1, 26);
        ToyParent = transform.Find("GiftBox/Toy_Parent").gameObject;
        ToyParent.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 120f, -5f);
        
        ToyObj = ToyParent.transform.Find("Toy").gameObject;
        ToyObj.GetComponent<Image>().sprite = Resources.Load("Textures/Toys/" + ToyNumber, typeof(Sprite)) as Sprite;
        ToyObj.GetComponent<Image>().SetNativeSize();
        // The toy starts invisible at zero scale with its Animator off; ToyParticle later enables
        // the Animator and fires GiftCollect to reveal it.
        ToyObj.GetComponent<Animator>().enabled = false;
        ToyObj.GetComponent<RectTransform>().localScale = new Vector3(0f, 0f, 0f);

        StartCoroutine("giftBoxHint");
        yield return new WaitForSeconds(0.9f);
        
        InputController.Instance.EnableInput();
        // Adding this 1.8 second delay to the 1.5 seconds already waited, the box opens by itself
        // about 3.3 seconds after Start begins.
        Invoke("OpenGiftBox", 1.8f);
    }

    /// <summary>
    /// After half a second, spawns the hand prefab under HandclickParent and picks its animation
    /// from the GiftHint preference. 0, which is also what an unset key returns, triggers
    /// ClickHint, 1 triggers TapGiftRandom, and any other value shows no hand.
    /// </summary>
    IEnumerator giftBoxHint()
    {
        yield return new WaitForSeconds(0.5f);
        if (PlayerPrefs.GetInt("GiftHint") == 0)
        {
            ClickHint = Instantiate(Resources.Load("Prefabs/hand_click", typeof(GameObject)) as GameObject);
            ClickHint.transform.SetParent(HandParent.transform);
            ClickHint.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            ClickHint.GetComponent<RectTransform>().localScale = Vector3.one;
            ClickHint.GetComponent<Animator>().enabled = true;
            ClickHint.GetComponent<Animator>().SetTrigger("ClickHint");
        }

        if (PlayerPrefs.GetInt("GiftHint") == 1)
        {
            ClickHint = Instantiate(Resources.Load("Prefabs/hand_click", typeof(GameObject)) as GameObject);
            ClickHint.transform.SetParent(HandParent.transform);
            ClickHint.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            ClickHint.GetComponent<RectTransform>().localScale = Vector3.one;
            ClickHint.GetComponent<Animator>().enabled = true;
            ClickHint.GetComponent<Animator>().SetTrigger("TapGiftRandom");
        }
    }

    void OpenGiftBox()
    {
        // Passes the box's animated child, so the automatic path fires the same GiftBlast trigger
        // as a tap.
        giftBoxClick(transform.Find("GiftBox/gift_box_anim_rect"));
    }

    public void giftBoxClick(Transform GiftBox)
	{
		// isGiftBoxPressed is set just below and never cleared in this class, so later taps, or
		// the timed call after a tap, do nothing.
		if (InputController.canInput && !ConstantData.isGiftBoxPressed) {
			BoxOpened = true;
			StartCoroutine (PlayClip (TapGift));
			ConstantData.isGiftBoxPressed = true;
			transform.Find ("HeaderParent").GetComponent<DOTweenAnimation> ().DORestartById ("Up");
			GiftBox.GetComponent<Animator> ().SetTrigger ("GiftBlast");
			Header.transform.DOLocalMoveY (200, 0.2f, true).SetEase (Ease.Linear);
			StartCoroutine (ToyParticle (ToyObj));
                // ClickHint is still null if the box opens before giftBoxHint has spawned the
                // hand.
                if (ClickHint != null) {
                        Destroy(ClickHint);
                    }
                StartCoroutine (RabbitStickerAndGift.instance.RabbitWithSketing ());
			// Adds a Toy element named after the loaded sprite under the ToyData root and then
			// saves. Winning the same toy twice adds a second entry.
			XElement toyData = GameDataManager.Instance.xDocToys.Element ("ToyData");
			XElement toyElement = new XElement ("Toy");
			toyElement.Add (new XAttribute ("name", ToyObj.GetComponent<Image> ().sprite.name));

			toyData.Add (toyElement);
			GameDataManager.Instance.SaveToyData ();
        }
    }

    /// <summary>
    /// Plays the opening sound and spawns two pooled balloon effects. It reveals the toy after 0.7
    /// seconds, starts cheers 0.4 seconds later and adds back rays after another 0.1. The next
    /// button slides in 3.9 seconds after that, about 5.1 seconds after the box opens.
    /// </summary>
    IEnumerator ToyParticle(GameObject ToyObj)
    {
        StartCoroutine(PlayClip(GiftBoxOpen));
        Transform Balloon = ParticleSpawner.ParticlePool.Spawn("balloon");
        Balloon.transform.SetParent(transform);
        Balloon.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        Balloon.transform.localScale = new Vector3(1f, 1f, 1f);

        Transform BalloonTest = ParticleSpawner.ParticlePool.Spawn("balloon-test");
        BalloonTest.transform.SetParent(transform);
        BalloonTest.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, -400f, 0f);
        BalloonTest.transform.localScale = new Vector3(1f, 1f, 1f);
        StartCoroutine(PlayClip(wow, 0f));

        yield return new WaitForSeconds(0.7f);
        ToyObj.GetComponent<Animator>().enabled = true;
        ToyObj.GetComponent<Animator>().SetTrigger("GiftCollect");
        GamePlay_Lion.Instance.GiftCollect();
        yield return new WaitForSeconds(0.4f);
        StartCoroutine(PlayClip(AudianceCheers, 0f));
        yield return new WaitForSeconds(0.1f);
        Transform backRays = ParticleSpawner.ParticlePool.Spawn("gift_back_rays");
        // Parenting the rays to the toy makes them follow its animated position and scale.
        backRays.transform.SetParent(ToyObj.transform);
        backRays.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, 0f);
        backRays.transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0.7f);

        yield return new WaitForSeconds(3.2f);
        transform.parent.Find("GamePlayClose/NextButton").transform.DOLocalMoveY(-275, 0.2f, true).SetEase(Ease.Linear);
    }

    private bool isPaused;
    void OnApplicationFocus(bool hasFocus) {
    	isPaused = !hasFocus;
    	GamePauseOrFocus(isPaused);
    }
    
    void OnApplicationPause(bool pauseStatus) {
     	isPaused = pauseStatus;
     	GamePauseOrFocus(isPaused);
    }

    /// <summary>
    /// If the app loses focus or pauses before the box opens, the pending automatic opening is
    /// replaced by one due 0.5 seconds later.
    /// </summary>
    void GamePauseOrFocus (bool focusOrPause)
    {
    	if(focusOrPause) {
			if (IsInvoking ("OpenGiftBox") && BoxOpened ==false) {
				CancelInvoke ("OpenGiftBox");
				Invoke ("OpenGiftBox", 0.5f);
			}
		}
    }
    
    /// <summary>
    /// A nonzero Delay waits that long before playing; zero plays at once. PlayOneShot lets clips
    /// overlap on the single AudioSource.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
    {
        if (AudioManager.Instance.isSoundEnabled)
        {
            if (Delay != 0)
            {
                yield return new WaitForSeconds(Delay);
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(CurrentClip);
            }
        }
    }
}
