/*
 * Controls a rabbit drawn with a Spine skeleton at the bottom of the screen. Coroutines place it
 * at a fixed anchored position and scale, show it and start an entry or fly-jump animation.
 * RabbitGoesDown plays the exit animation and clears the on-screen flags half a second later. The
 * Complete callback chains idle animations according to LastAnimationState, which is the mode
 * switch for the class. Static counters make alternate calls either send the rabbit down or bring
 * in the board rabbit through RabbitMoving.instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;
using Spine.Unity;
using Spine.Unity.Examples;
using Random = UnityEngine.Random;
public class RabbitBottomGamePlay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake only while still null, so the first instance to wake is the one other classes
    /// reach.
    /// </summary>
    public static RabbitBottomGamePlay instance;

    public GameObject RabbitBottom;
    public SkeletonAnimation RabbitSkelaton;

    /// <summary>
    /// Static call counter: after an increment, odd values send the rabbit down and even values
    /// allow an entry. It is reset to 0 only when a board is scheduled.
    /// </summary>
    public static int CountForJumpAndBoard = 0;

    public float AspectRatio;

    /// <summary>
    /// Only incremented, never reset, so only its parity matters to RabbitCreatePairRandomEntry and
    /// RabbitBottomCreatePairEntry.
    /// </summary>
    public static int countForCreateColorPair = 0;
    public static int CountCreatepair = 0;
    /// <summary>
    /// Also set and cleared by RabbitMoving.RabbitPassWithJump, which runs only while this is
    /// false.
    /// </summary>
    public bool isRabbitInScreen;
    public bool isRabbitInGamePlay;
    public bool isRabbitInCorner;
    /// <summary>
    /// "RabbitEntry" and "GamePlay" each run an idle chain in the callback. "RabbitExit" and the
    /// starting "Normal" match neither branch, so nothing follows the exit animation.
    /// </summary>
    public string LastAnimationState = "Normal";

    private int IdleCount;
    private int IdleCountGamePlay;
    private int Idle2;

    private Vector3 scaleOfSpineObj;
    public AudioClip FlyjumpSound;
    public AudioClip FlyHappySound;
    public static float aspectRatio;

    void Awake()
    {
        // Width over height: 1920x1080 gives about 1.78, and 1024x768 about 1.33.
        AspectRatio = aspectRatio = (float)Screen.width / (float)Screen.height;
        if (instance == null)
            instance = this;
    }

    void Start()
    {
        RabbitSkelaton = RabbitBottom.GetComponent<SkeletonAnimation>();
        // Every non-looping animation set in this class ends in this callback. The opening
        // See_Board_Go plays while the mode is still "Normal", so nothing follows it.
        RabbitSkelaton.state.Complete += RabbitAnimationsCompleteCallbacks;
        RabbitSkelaton.state.SetAnimation(0, "See_Board_Go", false);

        // At 1.33 the scale is 0.33, and at 1.78 it is 0.4. FlyJumpRabbit1 tests > 1.5 instead, so
        // a ratio of exactly 1.5 gets the larger scale with the narrower position.
        if (aspectRatio < 1.5f)
        {
            scaleOfSpineObj = new Vector3(0.33f, 0.33f, 0.33f);
        }
        else
        {
            scaleOfSpineObj = new Vector3(0.4f, 0.4f, 0.4f);
        }
    }
    /// <summary>
    /// Picks the finished animation by the state's text and queues the next one on track 0. In
    /// entry mode, IdleCount allows one repeat of Idle before Idle_2, so the rabbit plays Entry,
    /// Idle, Idle, Idle_2, Idle, Idle, Idle_2 and so on.
    /// </summary>
    void RabbitAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (LastAnimationState == "RabbitEntry")
        {
            if (state.ToString().Equals("See_Board_Entry"))
            {
                RabbitSkelaton.state.ClearTracks();
                RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
            }
            else if (state.ToString().Equals("See_Board_Idle_2"))
            {
                RabbitSkelaton.state.ClearTracks();
                RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
            }
            else if (IdleCount < 1)
            {
                if (state.ToString().Equals("See_Board_Idle"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
                    IdleCount++;
                }
            }
            else
            {
                if (state.ToString().Equals("See_Board_Idle"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle_2", false);
                    IdleCount = 0;
                }
            }
        }
        else if (LastAnimationState == "GamePlay")
        {
            if (state.ToString().Equals("See_Board_Entry"))
            {
                RabbitSkelaton.state.ClearTracks();
                RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
            }
            else if (state.ToString().Equals("See_Board_Idle_2"))
            {
                RabbitSkelaton.state.ClearTracks();
                RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
            }
            else if (IdleCountGamePlay < 3)
            {
                if (state.ToString().Equals("See_Board_Idle"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle", false);
                    IdleCountGamePlay++;
                }
            }
            else
            {
                if (Idle2 < 2 && state.ToString().Equals("See_Board_Idle"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.SetAnimation(0, "See_Board_Idle_2", false);
                    Idle2++;
                    // Idle2 wraps from 2 back to 0 in the same step, so it is always below 2 when
                    // the test above runs.
                    if (Idle2 == 2)
                    {
                        Idle2 = 0;
                    }
                    IdleCountGamePlay = 0;
                }
            }
        }

    }

    void DeActivateRabbit()
    {
        
    }
    /// <summary>
    /// Example: call 1 sends the rabbit down. Call 2, with the rabbit off screen and a at 6, queues
    /// the board after 0.2 s and resets the count to 0. If the rabbit is still on screen at call 2,
    /// the count stays at 2, so call 3 sends it down.
    /// </summary>
    public void RabbitBottomCompleteRandom(int a = 6)
    {
        CountForJumpAndBoard++;
        if (CountForJumpAndBoard % 2 == 0)
        {            
            if (!isRabbitInScreen)
            {
                if (a == 6)
                {
                    // The name-based Invoke is what RabbitMoving.WhenscreenClosed cancels with the
                    // same string.
                    Invoke("RabbitGoodJobAndWellDonePresent", 0.2f);
                }
                else
                {
                }
                CountForJumpAndBoard = 0;
            }

        }
        else
        {
            RabbitGoesDown();
        }

    }
    /// <summary>
    /// //// For fill Random
    /// </summary>
    public void RabbitFillRandomEntry()
    {
        RabbitGoesDown();
    }

    /// <summary>
    /// Runs the work as a separate coroutine and ends after a zero wait, so a caller yielding on
    /// this does not wait for the jump.
    /// </summary>
    public IEnumerator FlyJumpRabbit()
    {
        StartCoroutine(FlyJumpRabbit1());
        yield return new WaitForSeconds(0f);
    }
    public IEnumerator FlyJumpRabbit1()
    {
        // Waits 0.5 s at x -540 on screens wider than 1.5, or at -390 otherwise, before showing
        // the rabbit. The jump sound follows Jump_Fly by 0.2 s and the happy sound by 0.65 s.
        if (!isRabbitInScreen) {
            if (aspectRatio > 1.5f)
            {
                RabbitBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-540f, -25f, 0);
            }
            else
            {
                RabbitBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-390f, -25f, 0);
            }
                RabbitBottom.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
            yield return new WaitForSeconds(.5f);
            RabbitBottom.SetActive(true);
            RabbitSkelaton.state.ClearTracks();
            RabbitSkelaton.state.SetAnimation(0, "Jump_Fly", false);
            StartCoroutine(PlayClip(FlyjumpSound, .2f));
            StartCoroutine(PlayClip(FlyHappySound, .65f));
        }

    }
    /// <summary>
    /// Letters C, I, J, O, S and U send the rabbit down only while it is in gameplay. Any other
    /// letter queues the board after 0.2 s only while it is not.
    /// </summary>
    public void DrawLineBottomGoes(string LetterChar)
    {
        switch (LetterChar)
        {
            case "C":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            case "I":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            case "J":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            case "O":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            case "S":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            case "U":
                if (isRabbitInGamePlay)
                {
                    RabbitGoesDown();
                }
                break;
            default:
                if (!isRabbitInGamePlay)
                {
                    Invoke("RabbitGoodJobAndWellDonePresent", 0.2f);
                }
                break;
        }
    }
    void RabbitGoodJobAndWellDonePresent() 
    {
        StartCoroutine(RabbitMoving.instance.RabbitEnterWithBoard());
    }
    /// <summary>
    /// Reacts to the same six letters as DrawLineBottomGoes, and only outside gameplay; other
    /// letters do nothing.
    /// </summary>
    public void DrawLineBottomEntry(string LetterChar)
    {
        if (!isRabbitInGamePlay)
        {
            switch (LetterChar)
            {
                case "C":
                    StartCoroutine(BottomEntry1());
                    break;
                case "I":
                    StartCoroutine(BottomEntry1());
                    break;
                case "J":
                    StartCoroutine(BottomEntry1());
                    break;
                case "O":
                    StartCoroutine(BottomEntry1());
                    break;
                case "S":
                    StartCoroutine(BottomEntry1());
                    break;
                case "U":
                    StartCoroutine(BottomEntry1());
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Unlike RabbitBottomEntry, it marks the rabbit as in gameplay and leaves isRabbitInScreen
    /// unset. The flags are set only after the 1 s wait.
    /// </summary>
    public IEnumerator BottomEntry1()
    {
        RabbitBottom.SetActive(false);
        RabbitBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100f, 0);
        RabbitBottom.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        yield return new WaitForSeconds(1f);
        RabbitBottom.SetActive(true);
        isRabbitInGamePlay = true;
        isRabbitInCorner = true;
        RabbitSkelaton.state.ClearTracks();
        RabbitSkelaton.state.SetAnimation(0, "See_Board_Entry", false);
        LastAnimationState = "RabbitEntry";
    }
    /// <summary>
    /// Odd counts send the rabbit down and even counts do nothing. This means
    /// RabbitBottomCreatePairEntry, which needs an even count, brings it in only on alternate
    /// calls.
    /// </summary>
    public void RabbitCreatePairRandomEntry()
    {
        countForCreateColorPair++;
        if (countForCreateColorPair % 2 == 0)
        {            
        }
        else
        {
            RabbitGoesDown();
        }
    }

    public IEnumerator RabbitBottomEntry(float time = 0.5f) {
        // An even count (0 included) means no down call is pending. The flags are set before the
        // wait, so checks see the rabbit as on screen during the delay.
        if (CountForJumpAndBoard == 0 || CountForJumpAndBoard % 2 == 0)
        {            
            isRabbitInCorner = true;
            isRabbitInScreen = true;
            RabbitBottom.SetActive(false);
            RabbitBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100f,0);
            RabbitBottom.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
            yield return new WaitForSeconds(time);
            RabbitBottom.SetActive(true);
            RabbitSkelaton.state.ClearTracks();
            RabbitSkelaton.state.SetAnimation(0, "See_Board_Entry", false);
            LastAnimationState = "RabbitEntry";
        }
    }

    public IEnumerator RabbitBottomCreatePairEntry(float time = 0.5f) {
        if (countForCreateColorPair == 0 || countForCreateColorPair % 2 == 0)
        {
            isRabbitInScreen = true;
            isRabbitInCorner = true;
            RabbitBottom.SetActive(false);
            RabbitBottom.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -100f, 0);
            RabbitBottom.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
            yield return new WaitForSeconds(time);
            RabbitBottom.SetActive(true);
            RabbitSkelaton.state.ClearTracks();
            RabbitSkelaton.state.SetAnimation(0, "See_Board_Entry", false);
            LastAnimationState = "RabbitEntry";
        }
    }

    /// <summary>
    /// Acts only from an entry or gameplay mode. Switching to "RabbitExit" turns repeat calls into
    /// no-ops until the next entry, and the flags clear 0.5 s later.
    /// </summary>
    public void RabbitGoesDown() 
    {
        if (LastAnimationState == "RabbitEntry" || LastAnimationState == "GamePlay") {
            RabbitSkelaton.state.ClearTracks();
            RabbitSkelaton.state.SetAnimation(0, "See_Board_Go", false);
            LastAnimationState = "RabbitExit";
            Invoke("RabbitNotInScreen",.5f);
        }
    }
    void RabbitNotInScreen()
    {
        isRabbitInScreen = false;
        isRabbitInGamePlay = false;
        isRabbitInCorner = false;
    }
    /// <summary>
    /// Waits only when Delay is nonzero, then plays the clip once on this object's AudioSource.
    /// Nothing plays while AudioManager reports sound off.
    /// </summary>
    IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0f)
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
