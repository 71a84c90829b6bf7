/*
 * Positions, scales and animates the Spine rabbit in two modes, chosen by animationState and set
 * by the public entry points before any animation starts. Spine's Complete callback then picks the
 * next clip for that mode. In Gift mode the chain runs skateboard, confetti throw, two kicks, then
 * an endless skateboard loop. In Sticker mode the end of the sticker clip parks and hides the
 * rabbit. A Spine event spawns confetti, and PlayClip plays sounds only when sound is enabled.
 * Start must run first, since it caches the skeleton and subscribes both callbacks.
 */
using Spine.Unity;
using System.Collections;
using Spine;
using DG.Tweening;
using UnityEngine;

public class RabbitStickerAndGift : MonoBehaviour
{
    public static RabbitStickerAndGift instance;

    private SkeletonAnimation RabbitSkeleton;

    public GameObject Rabbit;
    /// <summary>
    /// Width over height, read in Awake: 2048×1536 gives 1.33, below 1.5, so scale 0.33, while
    /// 1920×1080 gives 1.78, so scale 0.35. A serialized value is replaced by the device's.
    /// </summary>
    public float AspectRatio;
    public string animationState = "Normal";

    /// <summary>
    /// Kick counter: 1 after the first kick ends, 2 after the second, back to 0 when the loop
    /// starts.
    /// </summary>
    private int skateCount;
    /// <summary>
    /// Set once both kicks finish and cleared when RabbitWithSketing starts, so the confetti branch
    /// runs once per gift.
    /// </summary>
    private bool CompletePath;

    [Header("Sound - RabbitRunning :")]
    public AudioClip GiftConfitteSound;
    public AudioClip GiftHappySound;
    public AudioClip StickerLaughSound;

    private void Awake()
    {
        AspectRatio = (float)Screen.width / Screen.height;
        // The first instance is kept; later ones leave instance unchanged and stay active.
        if (instance == null)
        {
            instance = this;
        }
        else
            return;
    }
    private void Start()
    {
        RabbitSkeleton = Rabbit.GetComponent<SkeletonAnimation>();
        RabbitSkeleton.state.Complete += RabbitToyCompleteCallbacks;
        RabbitSkeleton.state.Event += RabbitToySkeletonAnimation_state_Event;
    }
    private void RabbitToySkeletonAnimation_state_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // Two confetti prefabs are spawned and mirrored at x ±95, y 120 under this transform.
        // Scale is reset to one after SetParent, because that call keeps world scale by default.
        if (e.Data.name == "Confetti_Start")
        {
            GameObject rightConfetti = (GameObject)Instantiate(Resources.Load("Prefabs/RabbitSpine/rabbit_throw_confetti"));
            rightConfetti.transform.SetParent(transform);
            rightConfetti.transform.localPosition = new Vector2(95, 120);
            rightConfetti.transform.localScale = Vector3.one;

            GameObject leftConfetti = (GameObject)Instantiate(Resources.Load("Prefabs/RabbitSpine/rabbit_throw_confetti"));
            leftConfetti.transform.SetParent(transform);
            leftConfetti.transform.localPosition = new Vector2(-95, 120);
            leftConfetti.transform.localScale = Vector3.one;
        }
    }
    #region Gift
    //animation for Gift
    private void RabbitToyCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (animationState == "Gift")
        {
            // RabbitWithSketing starts this clip non-looping, so its completion fires and leads to
            // the confetti throw, with sounds 0.2 s and 0.6 s later.
            if (state.ToString().Equals("Sketboard_Loop") && !CompletePath)
            {
                RabbitSkeleton.state.ClearTracks();
                RabbitSkeleton.state.SetAnimation(0, "Throw_Confetti", false);
                StartCoroutine(PlayClip(GiftConfitteSound, .2f));
                StartCoroutine(PlayClip(GiftHappySound, .6f));
            }
            else if (state.ToString().Equals("Throw_Confetti"))
            {
                skateCount = 1;
                RabbitSkeleton.state.ClearTracks();
                RabbitSkeleton.state.SetAnimation(0, "Sketboard_Kick", false);
            }
            else if (state.ToString().Equals("Sketboard_Kick") && skateCount == 1)
            {
                skateCount = 2;
                RabbitSkeleton.state.ClearTracks();
                RabbitSkeleton.state.SetAnimation(0, "Sketboard_Kick", false);
            }
            else if (state.ToString().Equals("Sketboard_Kick"))
            {
                // With loop on, later completions match no branch, since CompletePath blocks the
                // first one.
                CompletePath = true;
                skateCount = 0;
                RabbitSkeleton.state.ClearTracks();
                RabbitSkeleton.state.SetAnimation(0, "Sketboard_Loop", true);
            }
        }
        else if (animationState == "Sticker")
        {
            if (state.ToString().Equals("Sticker_Board"))
            {
                // Once the sticker clip ends, the rabbit is moved to (800, -280), mirrored by a
                // negative x scale, and hidden.
                Rabbit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(800f, -280f, 0f);

                if (AspectRatio < 1.5f)
                {
                    Rabbit.GetComponent<RectTransform>().localScale = new Vector3(-0.33f,0.33f,0.33f);
                }
                else
                {
                    Rabbit.GetComponent<RectTransform>().localScale = new Vector3(-0.35f, 0.35f, 0.35f);
                }

                Rabbit.GetComponent<MeshRenderer>().sortingOrder = 2;
                Rabbit.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Must be run with StartCoroutine. It hides the rabbit, waits 2 s, places it mirrored at (165,
    /// 40), then shows it 0.3 s later and plays the clip with laughter.
    /// </summary>
    public IEnumerator StickerCollectRabit()
    {
        animationState = "Sticker";
        Rabbit.SetActive(false);
        yield return new WaitForSeconds(2f);

        Rabbit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(165f, 40f, 0f);

        if (AspectRatio < 1.5f)
        {
            Rabbit.GetComponent<RectTransform>().localScale = new Vector3(-0.33f, 0.33f, 0.33f);
        }
        else
        {
            Rabbit.GetComponent<RectTransform>().localScale = new Vector3(-0.35f, 0.35f, 0.35f);
        }

        Rabbit.GetComponent<MeshRenderer>().sortingOrder = 2;
        yield return new WaitForSeconds(.3f);
        Rabbit.SetActive(true);
        RabbitSkeleton.state.ClearTracks();
        RabbitSkeleton.state.SetAnimation(0, "Sticker_Board", false);
        StartCoroutine(PlayClip(StickerLaughSound));
    }
    /// <summary>
    /// Places the rabbit unmirrored at (900, -50) and clears its tracks without starting any clip.
    /// </summary>
    public void RabbitForGiftScreen()
    {
        animationState = "Gift";
        Rabbit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(900f, -50f, 0f);

        if (AspectRatio < 1.5f)
        {
            Rabbit.GetComponent<RectTransform>().localScale = new Vector3(0.33f, 0.33f, 0.33f);
        }
        else
        {
            Rabbit.GetComponent<RectTransform>().localScale = new Vector3(0.35f, 0.35f, 0.35f);
        }

        RabbitSkeleton.state.ClearTracks();
    }
    public IEnumerator RabbitWithSketing()
    {
        animationState = "Gift";
        CompletePath = false;
        Rabbit.SetActive(false);
        yield return new WaitForSeconds(.5f);

        Rabbit.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(900f, -50f, 0f);
        // Scale here is 0.35 whatever the aspect ratio, and the higher sorting order draws it
        // above order-2 renderers.
        Rabbit.GetComponent<RectTransform>().localScale = new Vector3(0.35f,0.35f,0.35f);
        Rabbit.GetComponent<MeshRenderer>().sortingOrder = 6;

        Rabbit.SetActive(true);
        // Slides local x to -1000 over 7.5 s while the skateboard clip plays.
        Rabbit.transform.DOLocalMoveX(-1000, 7.5f).OnComplete(() =>
        {
        });
        RabbitSkeleton.state.ClearTracks();
        RabbitSkeleton.state.SetAnimation(0, "Sketboard_Loop", false);
    }

	#region Genric Audio Play
	private IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0)
	{
		// Sound is checked only at the start, so turning sound off during the delay does not stop
		// the clip.
		if (AudioManager.Instance.isSoundEnabled)
		{
			if (Delay != 0)
			{
				yield return new WaitForSeconds(Delay);
				gameObject.GetComponent<AudioSource>().PlayOneShot(CurrentClip);
			}
			else
			{
				gameObject.GetComponent<AudioSource>().PlayOneShot(CurrentClip);
			}
		}
	}
	#endregion
}
