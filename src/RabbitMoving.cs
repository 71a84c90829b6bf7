/*
 * Moves a second Spine rabbit through a dance loop, a slide off screen, a three-jump pass and an
 * entry holding a Good Job or Well Done board. Coroutines set its anchored position, scale,
 * sorting layer and first animation, and the Complete callback then chains further animations
 * according to animationState. It works with RabbitBottomGamePlay.instance: the pass runs only
 * while that rabbit's isRabbitInScreen is false and holds the flag while it runs. Closing the
 * screen sends the bottom rabbit down and cancels its queued board call. InputController input is
 * blocked during the pass and briefly during the board entry.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class RabbitMoving : MonoBehaviour
{
    public static RabbitMoving instance;
    public static float aspectRatio;

    private SkeletonAnimation RabbitSkelaton;
    public float AspectRatio;

    /// <summary>
    /// Counts finished animations in the dance chain. At 2, the next finished Dance starts a
    /// looping Dance_EB and the count returns to 0.
    /// </summary>
    private int rabbitdance;
    private bool isLastLetter;
    /// <summary>
    /// True from the start of a move-on until 3 s later. While true, OnNormalPos leaves the rabbit
    /// where it is.
    /// </summary>
    private bool isNextAnimationStarted;
    public GameObject GoodJob;
    public GameObject WellDone;
    public string animationState = "Normal";

    /// <summary>
    /// Odd counts show GoodJob and even counts show WellDone and reset to 0, so the boards
    /// alternate.
    /// </summary>
    private int RabbitEnterWithBoardCount;
    private Vector3 scaleOfSpineObj;
    [Header("Sound - RabbitRunning :")]
    public AudioClip goodJobSound;
    public AudioClip wellDoneSound;
    void Awake()
    {
        AspectRatio = aspectRatio = (float)Screen.width / (float)Screen.height;
        if (instance == null)
            instance = this;
    }
    void Start()
    {
        RabbitSkelaton = transform.GetComponent<SkeletonAnimation>();
        RabbitSkelaton.state.Complete += RabbitAnimationsCompleteCallbacks;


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
    /// In "Normal" mode, Dance_P, Dance_EB and Dance each lead to Dance while rabbitdance is below
    /// 2. Every finished animation except Jump counts toward that limit. The chain runs Dance_P,
    /// Dance, Dance, Dance_EB, Dance, Dance, Dance_EB, and so on, because a looping Dance_EB still
    /// fires Complete at the end of its first loop.
    /// </summary>
    void RabbitAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (animationState == "Normal")
        {
            {
                if (state.ToString().Equals("Jump"))
                {
                }
                else
                if (rabbitdance < 2)
                {
                    if (state.ToString().Equals("Dance_P"))
                    {
                        RabbitSkelaton.state.ClearTracks();
                        RabbitSkelaton.state.SetAnimation(0, "Dance", false);
                    }
                    else
                    if (state.ToString().Equals("Dance_EB"))
                    {
                        RabbitSkelaton.state.ClearTracks();
                        RabbitSkelaton.state.SetAnimation(0, "Dance", false);
                    }
                    else
                    if (state.ToString().Equals("Dance"))
                    {
                        RabbitSkelaton.state.ClearTracks();
                        RabbitSkelaton.state.SetAnimation(0, "Dance", false);
                    }
                    rabbitdance++;
                }
                else
                {

                    if (state.ToString().Equals("Dance"))
                    {
                        RabbitSkelaton.state.ClearTracks();
                        RabbitSkelaton.state.SetAnimation(0, "Dance_EB", true);
                        rabbitdance = 0;
                    }
                }

                // This runs after the counting above, so Dance_R and Lion_Passing also advance
                // rabbitdance. Lion_Passing plays at 0.75 speed, and the speed returns to 1 when
                // it ends.
                if (state.ToString().Equals("Dance_R"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.SetAnimation(0, "Lion_Passing", false);
                    RabbitSkelaton.state.TimeScale = 0.75f;
                }
                else
                if (state.ToString().Equals("Lion_Passing"))
                {
                    RabbitSkelaton.state.ClearTracks();
                    RabbitSkelaton.state.TimeScale = 1;
                }
            }
        }
        else if (animationState == "GoodJobBoard")
        {
            // In board mode, the rabbit hides itself when Enter_With_Board ends.
            if (state.ToString().Equals("Enter_With_Board"))
            {
                gameObject.SetActive(false);
                RabbitSkelaton.state.ClearTracks();
            }
        }
    }

    public void RabbitStopRoutines()
    {
        gameObject.SetActive(true);
        StopCoroutine(RabbitPassWithJump());
        // Stopping by name works because StartRabbitRoutines starts this coroutine with the same
        // string.
        StopCoroutine("RabbitDanceOnComplete");
        RabbitSkelaton.state.ClearTracks();
        WhenscreenClosed();
    }
    public void StartRabbitRoutines(string letterChar = "A")
    {
        // Z in either case marks the last letter, which makes RabbitMoveOnNext reset in place
        // instead of sliding away.
        if (letterChar == "z" || letterChar == "Z")
        {
            isLastLetter = true;
        }
        else
        {
            isLastLetter = false;
        }
        gameObject.SetActive(true);
        StartCoroutine("RabbitDanceOnComplete");
    }
    /// <summary>
    /// Resets the count and mode, hides both boards, and parks the rabbit at (400, -200) on the UI
    /// layer. After 0.1 s it rebuilds the inspector tween and restarts the one with id "Dance". It
    /// then plays Dance_P, which opens the callback chain.
    /// </summary>
    public IEnumerator RabbitDanceOnComplete()
    {
        rabbitdance = 0;
        animationState = "Normal";
        GoodJob.SetActive(false);
        WellDone.SetActive(false);
        GetComponent<MeshRenderer>().sortingLayerName = "UI";
        gameObject.GetComponent<MeshRenderer>().sortingOrder = 3;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(400, -200f,0);
        gameObject.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        yield return new WaitForSeconds(.1f);
        gameObject.SetActive(true);
        gameObject.GetComponent<DOTweenAnimation>().CreateTween();
        gameObject.GetComponent<DOTweenAnimation>().DORestartById("Dance");
        RabbitSkelaton.state.ClearTracks();
        RabbitSkelaton.state.SetAnimation(0, "Dance_P", false);
    }

    public void OnNormalPos()
    {
        if (!isNextAnimationStarted)
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(400, -200f, 0);
            gameObject.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
            RabbitSkelaton.state.ClearTracks();
        }
    }

    public void rabbitNextCalling(float wait = 0.8f)
    {
        // A coroutine cannot be started on an inactive object, so the call is skipped while the
        // rabbit is hidden.
        if (gameObject.activeInHierarchy == true)
        {
            StartCoroutine(RabbitMoveOnNext(wait));
        }
    }
    /// <summary>
    /// For other letters, it plays Dance_R, waits, and then tweens local x to -1280 over 2.9 s at
    /// constant speed. The rabbit moves to the Default layer when the tween starts. For the last
    /// letter it only resets to (400, -200). Either way the flag clears 3 s later.
    /// </summary>
    IEnumerator RabbitMoveOnNext(float wait)
    {
        if (!isLastLetter)
        {
            isNextAnimationStarted = true;
            animationState = "Normal";
            gameObject.SetActive(true);
            GoodJob.SetActive(false);
            WellDone.SetActive(false);
            RabbitSkelaton.state.ClearTracks();
            RabbitSkelaton.state.SetAnimation(0, "Dance_R", false);
            yield return new WaitForSeconds(wait);
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 2;
            gameObject.transform.DOLocalMoveX(-1280f, 2.9f, false).SetEase(Ease.Linear).OnStart(() =>
            {
                GetComponent<MeshRenderer>().sortingLayerName = "Default";
                gameObject.GetComponent<MeshRenderer>().sortingOrder = 3;
            });
        }
        else
        {
            animationState = "Normal";
            gameObject.SetActive(true);
            GetComponent<MeshRenderer>().sortingLayerName = "Default";
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 3;
            RabbitSkelaton.state.ClearTracks();
            GetComponent<RectTransform>().anchoredPosition3D = new Vector3(400, -200f, 0);
            GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        }
        Invoke("setFalseNxtAnimRabbitVar", 3f);
    }
    void setFalseNxtAnimRabbitVar()
    {
        isNextAnimationStarted = false;
    }

    /// <summary>
    /// Kills tweens on the transform and on the DOTweenAnimation, then parks the rabbit at (400,
    /// -280). Letter "C" sends the bottom rabbit down only while it is in gameplay, and the cancel
    /// drops any board call it has queued by name.
    /// </summary>
    public void WhenscreenClosed()
    {
        gameObject.transform.DOKill();
        gameObject.GetComponent<DOTweenAnimation>().DOKill();
        RabbitSkelaton.state.ClearTracks();
        GetComponent<RectTransform>().anchoredPosition3D = new Vector3(400, -280f, 0);
        GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        if (RabbitBottomGamePlay.instance != null) {
            RabbitBottomGamePlay.instance.DrawLineBottomGoes("C");
            RabbitBottomGamePlay.instance.CancelInvoke("RabbitGoodJobAndWellDonePresent");
        }
    }

    public IEnumerator RabbitPassWithJump()
    {
        // Setting the bottom rabbit's flag makes FlyJumpRabbit1 and the board step in
        // RabbitBottomCompleteRandom treat the screen as taken, and it blocks a second pass. Each
        // of the three jumps waits 0.19 s and then starts a 0.7 s move to x 200, -250 and -700 in
        // turn, with 0.95 s before the next. That is about 3.4 s in all (3 × 1.14). The last move
        // hides the rabbit, and the flag and input are then restored.
        if (RabbitBottomGamePlay.instance.isRabbitInScreen == false)
        {
            gameObject.transform.DOKill();
            GoodJob.SetActive(false);
            WellDone.SetActive(false);
            InputController.Instance.DisableInput();
            RabbitBottomGamePlay.instance.isRabbitInScreen = true;
            gameObject.SetActive(false);
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(650f, -316.4f, -10f);
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 6;
            gameObject.SetActive(true);

            for (int i = 0; i < 3; i++)
            {
                RabbitSkelaton.state.ClearTracks();
                RabbitSkelaton.state.SetAnimation(0, "Jump", false);
                yield return new WaitForSeconds(0.19f);
                if (i == 0)
                {
                    gameObject.transform.DOLocalMoveX(200f, 0.7f).OnComplete(() => {
                    
                    });
                }
                else if (i == 1)
                {
                    gameObject.transform.DOLocalMoveX(-250f, 0.7f).OnComplete(() => {
               
                    });
                }
                else if (i == 2)
                {
                    gameObject.transform.DOLocalMoveX(-700f, 0.7f).OnComplete(() => {
                        gameObject.SetActive(false);
                    });
                }
                yield return new WaitForSeconds(0.95f);
                if (i == 2)
                {
                    RabbitBottomGamePlay.instance.isRabbitInScreen = false;
                    InputController.Instance.EnableInput();
                }
            }
        }
    }

    public IEnumerator RabbitEnterWithBoard()
    {
        animationState = "GoodJobBoard";
        RabbitEnterWithBoardCount++;
        // Blocks input for 1.2 s. After 0.2 s hidden at (100, -280) with sorting order 7, the
        // rabbit plays Enter_With_Board, and the callback hides it when that ends. The sound
        // matches the active board and starts 0.2 s later. Both boards are hidden 3.5 s after the
        // animation starts.
        InputController.Instance.DisableInputForDelay(1.2f);
        if (RabbitEnterWithBoardCount % 2 != 0)
        {
            GoodJob.SetActive(true);
            WellDone.SetActive(false);
        }
        else
        {
            WellDone.SetActive(true);
            GoodJob.SetActive(false);
            RabbitEnterWithBoardCount = 0;
        }
        gameObject.SetActive(false);
        if (aspectRatio > 1.5f)
        {
            GetComponent<MeshRenderer>().sortingLayerName = "Default";
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 7;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(100, -280f, 0);
            gameObject.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        }
        else
        {
            GetComponent<MeshRenderer>().sortingLayerName = "Default";
            gameObject.GetComponent<MeshRenderer>().sortingOrder = 7;
            gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(100, -280f, 0);
            gameObject.GetComponent<RectTransform>().localScale = scaleOfSpineObj;
        }
        yield return new WaitForSeconds(.2f);
        gameObject.SetActive(true);
        RabbitSkelaton.state.ClearTracks();
        RabbitSkelaton.state.SetAnimation(0, "Enter_With_Board", false);
        if (GoodJob.activeInHierarchy == true)
        {
                StartCoroutine(PlayClip(goodJobSound,.2f));
        }
        else if(WellDone.activeInHierarchy == true)
        {
                StartCoroutine(PlayClip(wellDoneSound, .2f));
        }
        Invoke("DeActiveImg", 3.5f);
    }
    void DeActiveImg()
    {
        GoodJob.SetActive(false);
        WellDone.SetActive(false);
    }
    /// <summary>
    /// Waits only when Delay is nonzero, then plays a one-shot on this object's AudioSource, and
    /// only if sound is enabled.
    /// </summary>
    public IEnumerator PlayClip(AudioClip CurrentClip, float Delay = 0f)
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
