/*
 * Drives a Spine-animated lion that reacts to gameplay events. The public methods and coroutines
 * are called from elsewhere. Each one clears track 0, starts one animation (often with a sound
 * through PlayClip) and sets AnimState. The Spine Complete callback then reads AnimState and the
 * name of the clip that just finished to choose the next clip, so the idle cycles, dances,
 * transitions and skateboarding advance one completion at a time. Counters such as IdelCount,
 * DanceLoop, SketingCount and LionTransationCount limit how often a clip repeats before its
 * sequence moves on. Start must run before any public call, because it fetches the skeleton and
 * subscribes the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine.UI;
using Spine;

/// <summary>
/// The same GameObject needs a SkeletonAnimation, RectTransform, MeshRenderer and AudioSource, and
/// LionShadow needs an Animator, RectTransform and Image, because the methods below fetch these
/// with GetComponent.
/// </summary>
public class GamePlay_Lion : MonoBehaviour
{
    /// <summary>
    /// The first instance to wake sets this, and a later instance leaves it pointing at the first.
    /// </summary>
    public static GamePlay_Lion Instance = null;

    /// <summary>
    /// Selects which branch of the completion callback runs. The values used are Normal, Complete,
    /// Transacrion, StickerCollect and GiftCollect, compared as exact strings, so a misspelt value
    /// matches no branch.
    /// </summary>
    public string AnimState = "Normal";

    SkeletonAnimation LionSkeletonAnimation;

    /// <summary>
    /// Counts back-to-back Idle completions without user input, and decides when Idle_EB plays.
    /// </summary>
    int IdelCount;
    /// <summary>
    /// Counts Dance_Loop repeats in the Complete and GiftCollect branches before the switch to
    /// looping Dance_Loop_EB.
    /// </summary>
    int DanceLoop;
    /// <summary>
    /// Its parity picks clapping or a dance step in Tracing.
    /// </summary>
    int tracingcount;

    /// <summary>
    /// Static, so this counter and the next two are shared by every instance and keep their values
    /// when the lion is destroyed and created again. It cycles through 1, 2 and 3 in
    /// LionTransation.
    /// </summary>
    static int LionTransationCount;
    /// <summary>
    /// Counts Skateboard_2 plays in the skateboard transition.
    /// </summary>
    static int SketingCount;

    /// <summary>
    /// Cycles through 1, 2 and 3 to pick which refusal clip WrongAnimationCall plays.
    /// </summary>
    static int WrongAnim;
    int AudioCnt;

    /// <summary>
    /// Blocks MotivateAnimation from restarting while its clip plays, and is cleared on every
    /// completion.
    /// </summary>
    bool MotivationAnimRunning;

    int AudioCnt1;

    /// <summary>
    /// Read only when an Idle clip completes: true makes the idle cycle restart from scratch
    /// through Idol1.
    /// </summary>
    public bool userIntract;


    float AspectRatio;

    /// <summary>
    /// The shadow under the lion, whose Animator, scale, position and visibility change during
    /// jumps and transitions.
    /// </summary>
    public GameObject LionShadow;


    [Header("Sound-LionGamePlay :")]

    public AudioClip NoSound, ClapSound, JumpSound, WhistleSound, SkateBoardSound, SkidSound, LionRun1, LionRun2, FanInOutSound, VoiceWhileHelicopter, FanSound;
    public AudioClip GoodJobVoice;

    void Awake()
    {
        // For example, 1024x768 gives 1.33, which is below 1.5, so Start uses scale 30 and x
        // offset 70, while 1920x1080 gives 1.78 and uses 34 and 125. Casting both sides to float
        // avoids integer division, which would give 1 for both screens.
        AspectRatio = (float)Screen.width / (float)Screen.height;
        if (Instance == null) {
            Instance = this;
        }

    }
    // Use this for initialization
    void Start()
    {
        MotivationAnimRunning = false;
        IdelCount = 0;

        // Every other method uses LionSkeletonAnimation, so a call made before Start runs throws a
        // NullReferenceException.
        LionSkeletonAnimation = this.transform.GetComponent<SkeletonAnimation>();
        // Complete fires each time a track entry finishes, including each pass of a looping entry,
        // so the looping dance clips below keep re-entering the callback.
        LionSkeletonAnimation.state.Complete += LionAnimationsCompleteCallbacks;

        if (AspectRatio < 1.5f)
        {
            this.transform.GetComponent<RectTransform>().localScale = new Vector3(30, 30, 30);
            this.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(70, -230, 0);
        }
        else
        {
            this.transform.GetComponent<RectTransform>().localScale = new Vector3(34, 34, 34);
            this.transform.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(125, -230, 0);
        }
    }

    //==============================================================
    // FOR CALLBACK EVENTS OF SPINE ANIMATIONS
    //==============================================================
    void LionAnimationsCompleteCallbacks(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Cleared on every completion in every state, so MotivateAnimation accepts a new call once
        // any clip finishes.
        MotivationAnimRunning = false;
        // state.ToString() lists the names of the animations on the tracks. Every call here clears
        // the tracks and sets only track 0, so it names the one clip that just finished.
        if (AnimState == "Normal")
        {
            if (state.ToString().Equals("Showing_Alphabets"))
            {
                Idle();
            }
            else if (state.ToString().Equals("Saying_No") || state.ToString().Equals("Saying_No_1") || state.ToString().Equals("Saying_No_2"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
            else if (state.ToString().Equals("Dance_Step"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                MotivationAnimRunning = false;
            }
            else if (state.ToString().Equals("Clapping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                MotivationAnimRunning = false;
            }
            else if (state.ToString().Equals("Blowing_Whistle"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
            else if (state.ToString().Equals("Happy_Jumping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
            else if (state.ToString().Equals("Idle")) {
                // Trace with no input: Idle() zeroes IdelCount, and each completion at counts 0
                // through 4 raises the count and replays Idle. Idle therefore plays six times
                // before a count of 5 selects Idle_EB, then Idle_New, which zeroes the count and
                // starts the cycle again.
                if (!userIntract)
                {
                    if (IdelCount <= 4)
                    {
                        IdelCount++;
                        LionSkeletonAnimation.state.ClearTracks();
                        LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
                    }
                    else if (IdelCount > 4)
                    {
                        LionSkeletonAnimation.state.ClearTracks();
                        LionSkeletonAnimation.state.SetAnimation(0, "Idle_EB", false);
                    }
                }
                else {
                    // Started by name, so this string must match the coroutine's method name
                    // exactly.
                    StartCoroutine("Idol1");
                }
            }
            else if (state.ToString().Equals("Idle_EB"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle_New", false);
            }
            else if (state.ToString().Equals("Idle_New"))
            {
                IdelCount = 0;
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
            }
        }
        else if (AnimState == "Complete")
        {
            // Path from HappyJump: Happy_Jumping, then Blowing_Whistle with a whistle 0.44 s in,
            // then Dance_Pose, then the counted dance below.
            if (state.ToString().Equals("Happy_Jumping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
                StartCoroutine(PlayClip(WhistleSound, 0.44f));
            }
            else if (state.ToString().Equals("Blowing_Whistle"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
            }
            else if (DanceLoop <= 2)
            {
                DanceLoop++;

                if (state.ToString().Equals("Dance_Pose"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop_EB"))
                {
                    // Reached when a Dance_Loop_EB pass finishes after that reset to 0. The
                    // increment above is undone and Dance_Loop is set looping, so its first
                    // completion restarts the three-play count.
                    DanceLoop = 0;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
                }
            }
            else if (state.ToString().Equals("Dance_Loop"))
            {
                DanceLoop = 0;
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", true);
            }
            else if (state.ToString().Equals("Dance_Loop_EB"))
            {
                DanceLoop = 0;
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
            }
        }
        else if (AnimState == "Transacrion")
        {
            // The three blocks below are separate ifs, so every completion is tested by each of
            // them. Their clip names differ, so only one block acts.
            if (state.ToString().Equals("Running_Animation"))
            {
                // Ends the run transition: Idle() returns the renderer to sorting order 5 from the
                // 9 set in LionTransation, and sets AnimState back to Normal.
                Idle();
                this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }

            // The fan sequence from the first LionTransation call: step 1, then step 2 with a
            // voice 0.12 s in, then step 3 with the fan in/out sound, then Idle.
            if (state.ToString().Equals("Fan_On_Head_Step_1"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_2", false);
                StartCoroutine(PlayClip(VoiceWhileHelicopter, 0.12f));
            }
            else if (state.ToString().Equals("Fan_On_Head_Step_2"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_3", false);
                StartCoroutine(PlayClip(FanInOutSound));

            }
            else if (state.ToString().Equals("Fan_On_Head_Step_3"))
            {
                Idle();
                this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }

            // The skateboard sequence from the third LionTransation call, which zeroes
            // SketingCount. Skateboard_1 completes at 0 and moves to Skateboard_2 with its sound,
            // and Skateboard_2 completes at 1 and repeats. At 2 it moves on to Skateboard_3, whose
            // completion zeroes the count and returns to Idle.
            if (SketingCount < 2)
            {
                if (state.ToString().Equals("Skateboard_1"))
                {
                    SketingCount++;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_2", false);
                    StartCoroutine(PlayClip(SkateBoardSound));
                }
                else if (state.ToString().Equals("Skateboard_2"))
                {
                    SketingCount++;
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_2", false);
                }
            }
            else if (state.ToString().Equals("Skateboard_2"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_3", false);

            }
            else if (state.ToString().Equals("Skateboard_3"))
            {
                SketingCount = 0;
                Idle();
                this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
            }
        }
        else if (AnimState == "StickerCollect")
        {
            // Clapping from StickerCollect hands off to the gift dance: AnimState becomes
            // GiftCollect, so the branch below handles the Dance_Pose completion.
            if (state.ToString().Equals("Clapping"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
                DanceLoop = 0;
                AnimState = "GiftCollect";
            }

        }
        else if (AnimState == "GiftCollect")
        {
            if (state.ToString().Equals("Blowing_Whistle"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
            }
            else if (DanceLoop <= 1)
            {
                DanceLoop++;

                if (state.ToString().Equals("Dance_Pose"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
                else if (state.ToString().Equals("Dance_Loop"))
                {
                    LionSkeletonAnimation.state.ClearTracks();
                    LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
                }
            }
            else if (state.ToString().Equals("Dance_Loop"))
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop_EB", true);
            }
            else if (state.ToString().Equals("Dance_Loop_EB"))
            {
                DanceLoop = 0;
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", true);
            }
        }
    }


    /// <summary>
    /// Restarts the idle cycle after user interaction and clears userIntract, so the next Idle
    /// completions are counted again. The half-second wait comes after the clip is set and has no
    /// further effect.
    /// </summary>
    public IEnumerator Idol1() {

        IdelCount = 0;
        AnimState = "Normal";
        userIntract = false;


        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// AnimState is set to Normal, so the completion of Showing_Alphabets is handled by the Normal
    /// branch, which returns to Idle.
    /// </summary>
    public IEnumerator ShowingAlphabats(float time = 0f)
    {
        yield return new WaitForSeconds(time);
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
        AnimState = "Normal";
    }

    /// <summary>
    /// Plays Dance_Reverse, then calls Idle by name 0.285 s later, which replaces it whether or not
    /// it has finished.
    /// </summary>
    public void IdleForSTICKERandGIFT()
    {
        this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);
        Invoke("Idle", 0.285f);
    }

    /// <summary>
    /// The common return point for most sequences. It resets the idle counter and AnimState so the
    /// Normal branch resumes the idle cycle.
    /// </summary>
    public void Idle()
    {
        this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Idle", false);
        IdelCount = 0;
        AnimState = "Normal";
    }

    /// <summary>
    /// Starts the Complete sequence. The shadow's Animator is turned on and sent the bganim
    /// trigger, and it stays enabled until the second or third transition disables it.
    /// </summary>
    public void HappyJump()
    {

        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Happy_Jumping", false);
        StartCoroutine(PlayClip(JumpSound));
        LionShadow.GetComponent<Animator>().enabled = true;
        LionShadow.GetComponent<Animator>().SetTrigger("bganim");
        AnimState = "Complete";
        IdelCount = 0;
        DanceLoop = 0;
    }

    /// <summary>
    /// Ignored while an earlier motivation clip is still running. Even counts dance and odd counts
    /// clap; in C# -1 % 2 is -1, so negative odd counts also clap.
    /// </summary>
    public void MotivateAnimation(int count)
    {
        if (!MotivationAnimRunning)
        {
            MotivationAnimRunning = true;

            if (count % 2 == 0)
            {
                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
            }
            else
            {

                LionSkeletonAnimation.state.ClearTracks();
                LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
                StartCoroutine(PlayClip(ClapSound));
            }

            IdelCount = 0;
        }
    }

    /// <summary>
    /// Counts 1 and 2 play Clapping and Dance_Step, and the Normal branch returns both to Idle on
    /// completion. Any other count, including 3, only sets AnimState.
    /// </summary>
    public void LionAnimationForCreatePair(int matchCount)
    {
        AnimState = "Normal";
        if (matchCount == 1)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
            StartCoroutine(PlayClip(ClapSound));
        }
        else if (matchCount == 2)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
        }
        else if (matchCount == 3)
        {

        }
    }

    /// <summary>
    /// Each call advances the shared counter that picks one of three transitions in turn: fan, then
    /// run, then skateboard. The third resets the counter, so a fourth call plays the fan again.
    /// </summary>
    public IEnumerator LionTransation()
    {
        AnimState = "Transacrion";
        LionTransationCount++;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);

        yield return new WaitForSeconds(0.35f);

        // Draws the lion above other renderers during the transition; Idle() restores order 5 when
        // the sequence's last clip completes.
        this.gameObject.GetComponent<MeshRenderer>().sortingOrder = 9;
        if (LionTransationCount == 1)
        {
            yield return new WaitForSeconds(0.1f);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Fan_On_Head_Step_1", false);
            // Timeline measured from the call: the fan clip starts at 0.45 s with both fan sounds,
            // the shadow hides at 1.0 s and reappears at 3.2 s.
            StartCoroutine(PlayClip(FanInOutSound));
            StartCoroutine(PlayClip(FanSound, 0.05f));
            yield return new WaitForSeconds(0.55f);
            LionShadow.SetActive(false);
            yield return new WaitForSeconds(2.2f);
            LionShadow.SetActive(true);
        }
        else if (LionTransationCount == 2)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Running_Animation", false);
            StartCoroutine(PlayClip(LionRun1, 0.1f));
            StartCoroutine(PlayClip(LionRun2, 0.6f));
            StartCoroutine(PlayClip(LionRun1, 1.1f));
            StartCoroutine(PlayClip(SkidSound, 1.6f));
            // The smoke appears at 1.58 s, just before the skid sound at 1.6 s, and both are timed
            // from this point.
            Invoke("SkidParticle", 1.58f);
            StartCoroutine("changeshadowscale");
        }
        else if (LionTransationCount == 3)
        {
            SketingCount = 0;
            yield return new WaitForSeconds(0.1f);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Skateboard_1", false);
            // Resetting here makes the next call count as 1 again.
            LionTransationCount = 0;
            LionShadow.GetComponent<Animator>().enabled = false;
            yield return new WaitForSeconds(0.4f);
            // The shadow stretches along X while the lion is on the skateboard, and 1.8 s later it
            // returns to 0.035 on both axes.
            LionShadow.transform.DOScaleX(0.045F, 0.01F);
            LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-52, -0.5F);
            yield return new WaitForSeconds(1.8f);
            LionShadow.GetComponent<RectTransform>().localScale = new Vector2(0.035F, 0.035F);
            LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-51.6F, 0);
        }
        // This wait only lengthens how long the coroutine runs, which matters only to a caller
        // that yields on it.
        yield return new WaitForSeconds(1);
    }

    void SkidParticle()
    {
        // Takes a pooled object named sket_smoke and parents it to the lion, so the fixed position
        // below is relative to the lion.
        Transform skidSmoke = ParticleSpawner.ParticlePool.Spawn("sket_smoke");
        skidSmoke.SetParent(this.transform);
        skidSmoke.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(-49.4F, 0.3F, -1);
        skidSmoke.localScale = new Vector3(1, 1, 1);
    }


    /// <summary>
    /// Timed to the run: 0.4 s in, the shadow widens and fades to 70% alpha, then 2.2 s later it
    /// returns to 0.035 scale and its resting position.
    /// </summary>
    IEnumerator changeshadowscale()
    {
        LionShadow.GetComponent<Animator>().enabled = false;
        yield return new WaitForSeconds(0.4f);
        LionShadow.transform.DOScaleX(0.045F, 0.01F);
        LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-51F, 0);
        LionShadow.GetComponent<Image>().color = new Color(1, 1, 1, 0.7F);
        yield return new WaitForSeconds(2.2f);
        LionShadow.transform.DOScaleX(0.035F, 0.01F);
        LionShadow.GetComponent<RectTransform>().localScale = new Vector2(0.035F, 0.035F);
        LionShadow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-51.6F, 0);
    }

    public void WrongAnimationCall()
    {
        // Cycles through three refusal clips, and WrongAnim returns to 0 after the third, so a
        // fourth call plays Saying_No again.
        WrongAnim++;


        if (WrongAnim == 1)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No", false);
        }
        else if (WrongAnim == 2)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No_1", false);
        }
        else if (WrongAnim == 3)
        {
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Saying_No_2", false);
            WrongAnim = 0;
        }
        StartCoroutine(PlayClip(NoSound));
        IdelCount = 0;
        // Normal makes the completion of any Saying_No clip return to Idle.
        AnimState = "Normal";
    }

    /// <summary>
    /// A scripted sequence with fixed waits. Each step clears the tracks, so any clip longer than
    /// its wait is cut off by the next step.
    /// </summary>
    public IEnumerator GoodJobAnimation()
    {
        AnimState = "Complete";
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Reverse", false);
        yield return new WaitForSeconds(0.6f);
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Showing_Alphabets", false);
        StartCoroutine(PlayClip(GoodJobVoice));
        yield return new WaitForSeconds(1.85f);
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Pose", false);
        yield return new WaitForSeconds(0.33f);
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Dance_Loop", false);
        // Completions of the earlier clips in this sequence can raise DanceLoop in the Complete
        // branch, so zeroing it here makes Dance_Loop play four times before Dance_Loop_EB.
        DanceLoop = 0;
    }

    /// <summary>
    /// Its completion is handled by the StickerCollect branch, which leads into the gift dance.
    /// </summary>
    public void StickerCollect() {

        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
        StartCoroutine(PlayClip(ClapSound));
        AnimState = "StickerCollect";
    }

    /// <summary>
    /// Enters the gift dance directly at Blowing_Whistle, skipping the clapping step that
    /// StickerCollect adds.
    /// </summary>
    public void GiftCollect()
    {
        AnimState = "GiftCollect";
        DanceLoop = 0;
        LionSkeletonAnimation.state.ClearTracks();
        LionSkeletonAnimation.state.SetAnimation(0, "Blowing_Whistle", false);
        StartCoroutine(PlayClip(WhistleSound, 0.44f));
    }

    /// <summary>
    /// Alternates on each call: even counts clap and odd counts dance, and the counter rises after
    /// the clip starts.
    /// </summary>
    public IEnumerator Tracing()
    {
        if (tracingcount % 2 == 0)
        {
            // WaitForSeconds(0) still suspends until a later frame, so the clip starts after the
            // frame in which the caller started this coroutine.
            yield return new WaitForSeconds(0);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Clapping", false);
            StartCoroutine(PlayClip(ClapSound, 0.1f));
        }
        else
        {
            yield return new WaitForSeconds(0);
            LionSkeletonAnimation.state.ClearTracks();
            LionSkeletonAnimation.state.SetAnimation(0, "Dance_Step", false);
        }
        tracingcount++;
    }

	/// <summary>
	/// The sound setting is read once, before the delay, so a clip that is already waiting still
	/// plays if sound is switched off in the meantime. PlayOneShot lets clips overlap on the one
	/// AudioSource, so the staggered clips in LionTransation do not cut each other off.
	/// </summary>
	IEnumerator PlayClip(AudioClip CurrentClip , float Delay = 0 )
	{
		if(AudioManager.Instance.isSoundEnabled)
		{
			// With a zero delay the clip plays in the same frame the coroutine starts.
			if(Delay != 0)
			{
				yield return new WaitForSeconds(Delay);
				GetComponent<AudioSource>().PlayOneShot (CurrentClip);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot (CurrentClip);
			}
		}
	}

}
