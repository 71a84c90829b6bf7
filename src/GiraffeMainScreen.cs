/*
 * Drives a looping Spine painting animation on a UI giraffe and spawns pooled particles and sounds
 * in time with it. Start subscribes to the skeleton's Complete and Event callbacks. The complete
 * handler chains the clips P_1, P_2, P_3, P_4, P_Idle, P_Idle_2 and P_Idle_3, then returns to P_1.
 * AnimationNum records the current painting stage, and the event handler reads it to pick how long
 * the previous colour's drops stay before DestroyParticles removes them. GiraffePainting must be
 * started as a coroutine to begin the cycle, and PauseGiraffe and StartGiraffe freeze and resume
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GiraffeMainScreen : MonoBehaviour {

	/// <summary>
	/// Set by the first instance to run Awake; a later instance leaves it unchanged.
	/// </summary>
	public static GiraffeMainScreen instance;

	SkeletonAnimation GiraffeSkeleton;

    /// <summary>
    /// Painting stage: 1 to 4 while P_1 to P_4 play, and 0 during the idle clips or after
    /// OnDisable.
    /// </summary>
    int AnimationNum;
    public GameObject BoardParticleParent;
    public GameObject Bowl1;
    public GameObject Bowl2;
    public GameObject PaintCompleteParent;

    /// <summary>
    /// Each holds the most recently spawned drops of one colour and is replaced on every new spawn
    /// of that colour; DestroyParticles reads these.
    /// </summary>
    Transform PinkStart, BlueStart, GreenStart,YellowStart, OrangeStart;

    [Header("GiraffeSound :")]
    public AudioClip PaintMixSound;
    public AudioClip PaintBrushInOutSound;
    public AudioClip PaintDoneSound;

    void Awake () {
		if (instance == null) {
			instance = this;
		} else {
			return;
		}
	}

	void Start () {
	// The SkeletonAnimation must be on this same GameObject, and both handlers below depend on
	// this lookup having run.
	GiraffeSkeleton = transform.GetComponent<SkeletonAnimation>();
    GiraffeSkeleton.state.Complete += GiraffeAnimationsCompleteCallbacks;
    GiraffeSkeleton.state.Event += GiraffeSkeletonAnimation_state_Event;
    }

    void OnDisable()
    {
        AnimationNum = 0;
    }

    void GiraffeSkeletonAnimation_state_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.Data.name == "Blue_In")
        {
            // Started by name, so it runs as this object's coroutine: one brush sound, then two
            // mix sounds.
            StartCoroutine("PlayPaintMixSound");
            Transform t = ParticleSpawner.ParticlePool.Spawn("colour_drop_splash_blue");
            t.SetParent(Bowl2.transform);
            // Each spawned particle is parented under a UI object and then given an anchored
            // position. Its local scale is reset because SetParent keeps world scale by default.
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 16f, 0);
            t.GetComponent<RectTransform>().localScale = Vector3.one;

        }
        else if (e.Data.name == "Blue_Out")
        {
            StartCoroutine(MainScreen.Instance.PlayClip(PaintBrushInOutSound, 0));
            Transform t = ParticleSpawner.ParticlePool.Spawn("drops_blue");
            t.SetParent(Bowl2.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 0f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Pink_In")
        {
            StartCoroutine("PlayPaintMixSound");
            Transform t = ParticleSpawner.ParticlePool.Spawn("colour_drop_splash_pink");
            t.SetParent(Bowl1.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 20f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Pink_Out")
        {
            StartCoroutine(MainScreen.Instance.PlayClip(PaintBrushInOutSound, 0));
            Transform t = ParticleSpawner.ParticlePool.Spawn("drops_pink");
            t.SetParent(Bowl1.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 0f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Pink_Splash")
        {
            Transform t = ParticleSpawner.ParticlePool.Spawn("tail_splash_drops");
            t.SetParent(BoardParticleParent.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(15f,  15f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Green_Start")
        {
            // Each Start event schedules removal of earlier drops with a delay that depends on the
            // stage. For example, Green_Start in stage 4 clears them after 1.78 s, and in other
            // stages it schedules nothing.
            if(AnimationNum == 4)
            {
                StartCoroutine(DestroyParticles(1.78f));
            }
            GreenStart = ParticleSpawner.ParticlePool.Spawn("colour_green_drops");
            GreenStart.SetParent(BoardParticleParent.transform);
            GreenStart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,0f, -10f);
            GreenStart.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Orange_Start")
        {
            if (AnimationNum == 2)
            {
                StartCoroutine(DestroyParticles(3.2f));
            }

            if (AnimationNum == 3)
            {
                StartCoroutine(DestroyParticles(2.78f));
            }
            OrangeStart = ParticleSpawner.ParticlePool.Spawn("colour_orange_drops");
            OrangeStart.SetParent(BoardParticleParent.transform);
            OrangeStart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -10f);
            OrangeStart.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Blue_Start")
        {
            if (AnimationNum == 1)
            {
                StartCoroutine(DestroyParticles(3.5f));
            }
            BlueStart = ParticleSpawner.ParticlePool.Spawn("colour_blue_drops");
            BlueStart.SetParent(BoardParticleParent.transform);
            BlueStart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -10f);
            BlueStart.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Pink_Start")
        {
            // Pink_Start has a delay for every stage: 3.5, 3, 3.7 or 2.5 s for stages 1 to 4. With
            // AnimationNum 0, no removal is scheduled.
            if(AnimationNum == 1)
            {
                StartCoroutine(DestroyParticles(3.5f));
            }
            else if (AnimationNum == 2)
            {
                StartCoroutine(DestroyParticles(3f));
            }
            else if (AnimationNum == 3)
            {
                StartCoroutine(DestroyParticles(3.7f));
            }
            else if (AnimationNum == 4)
            {
                StartCoroutine(DestroyParticles(2.5f));
            }

            PinkStart = ParticleSpawner.ParticlePool.Spawn("colour_pink_drops");
             PinkStart.SetParent(BoardParticleParent.transform);
            PinkStart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -10f);
            PinkStart.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if (e.Data.name == "Yellow_Start")
        {
            // Yellow_Start always schedules removal after 2 s, whatever the stage.
            StartCoroutine(DestroyParticles(2f));
            YellowStart = ParticleSpawner.ParticlePool.Spawn("colour_yellow_drops");
            YellowStart.SetParent(BoardParticleParent.transform);
            YellowStart.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -10f);
            YellowStart.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Plays the brush clip once, then the mix clip twice, 1.092 s apart, so the sequence lasts
    /// about 2.18 s.
    /// </summary>
    IEnumerator PlayPaintMixSound()
    {
        StartCoroutine(MainScreen.Instance.PlayClip(PaintBrushInOutSound, 0));
        for (int i = 0; i < 2; i++)
        {
            StartCoroutine(MainScreen.Instance.PlayClip(PaintMixSound, 0));
            yield return new WaitForSeconds(1.092f);
        }
    }

    public void PauseGiraffe() {

        // A zero time scale freezes the animation, so no Complete or Event callbacks fire while
        // paused.
        GiraffeSkeleton.state.TimeScale = 0;

    }

	public void StartGiraffe () {
		
		GiraffeSkeleton.state.TimeScale = 1;
        // StartCoroutine needs an active GameObject, so the 1 s particle cleanup is skipped when
        // this object is inactive in the hierarchy.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(DestroyParticles(1f));
        }

    }

	/// <summary>
	/// The clip that just finished is identified by comparing the state's string form to an
	/// animation name. Each branch clears the tracks and queues the next non-looping clip on track
	/// 0, which builds the chain P_1 to P_4, then the three idle clips, then back to P_1.
	/// </summary>
	void GiraffeAnimationsCompleteCallbacks (Spine.AnimationState state, int trackIndex, int loopCount) {
		if (state.ToString ().Equals ("P_1")) {

            AnimationNum = 2;
            GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_2", false);
		}
		else if (state.ToString ().Equals ("P_2")) {

            AnimationNum = 3;
            GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_3", false);
		}
		else if (state.ToString ().Equals ("P_3")) {

            AnimationNum = 4;
            GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_4", false);
		}
		else if (state.ToString ().Equals ("P_4")) {

            // Stage 0 during the idle clips means Start events there take the no-stage path in the
            // event handler.
            AnimationNum = 0;
            GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_Idle", false);
		}
		else if (state.ToString ().Equals ("P_Idle")) {

			GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_Idle_2", false);
		}
		else if (state.ToString ().Equals ("P_Idle_2")) {

            // The completion sound and the paint_complete burst only play when P_Idle_2 ends, once
            // per full cycle.
            StartCoroutine(MainScreen.Instance.PlayClip(PaintDoneSound, 0));
            Transform t = ParticleSpawner.ParticlePool.Spawn("paint_complete");
            t.SetParent(PaintCompleteParent.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(14f, 76f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;


			GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_Idle_3", false);
		}
		else if (state.ToString ().Equals ("P_Idle_3")) {

            // Setting stage 1 before P_1 restarts keeps the event handler's delays correct for the
            // new cycle.
            AnimationNum = 1;
            GiraffeSkeleton.state.ClearTracks ();
			GiraffeSkeleton.state.SetAnimation (0, "P_1", false);
        }
	}
    /// <summary>
    /// Callers must run this with StartCoroutine after Start has found the skeleton. It marks stage
    /// 1, waits one second, starts P_1 and plays the mix sounds.
    /// </summary>
    public IEnumerator GiraffePainting()
    {
        AnimationNum = 1;
        yield return new WaitForSeconds(1);

        GiraffeSkeleton.state.ClearTracks();
        GiraffeSkeleton.state.SetAnimation(0, "P_1", false);
        StartCoroutine("PlayPaintMixSound");
    }

    void LoadSplashOfColor(string colorSplash)
    {
        // Any name other than "Pink" or "Blue" spawns nothing.
        if (colorSplash == "Pink")
        {
            Transform t = ParticleSpawner.ParticlePool.Spawn("colour_drop_splash_pink");
            t.SetParent(Bowl1.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 20f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        else if(colorSplash == "Blue")
        {
            Transform t = ParticleSpawner.ParticlePool.Spawn("colour_drop_splash_blue");
            t.SetParent(Bowl2.transform);
            t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(3f, 16f, -10f);
            t.GetComponent<RectTransform>().localScale = Vector3.one;
        }
    }

    void LoadSplashOutOfColor (string colorSplash)
    {
        // For any name other than "Pink" or "Blue", color stays null. The key then becomes
        // "drops_" and the parent is Bowl1, because null is not "blue".
        string color = null;
        if (colorSplash == "Pink")
        {
            color = "pink";
        }
        else if(colorSplash == "Blue")
        {
            color = "blue";
        }

        Transform t = ParticleSpawner.ParticlePool.Spawn("drops_"+ color);
        t.SetParent(color == "blue" ? Bowl2.transform : Bowl1.transform);
        // Unlike the Blue_Out and Pink_Out event branches, which use x = 3, this places the drops
        // at the bowl's origin.
        t.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f, 0f, -10f);
        t.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// After the delay, only the first non-null field is destroyed, checked in the order pink,
    /// blue, green, yellow, orange. Unity objects compare equal to null once destroyed, so later
    /// calls move on to the next remaining colour.
    /// </summary>
    IEnumerator DestroyParticles(float delay = 2f)
    {
        yield return new WaitForSeconds(delay);

        if(PinkStart != null)
        {
            Destroy(PinkStart.gameObject);
        }
        else if(BlueStart != null)
        {
            Destroy(BlueStart.gameObject);
        }
        else if(GreenStart !=null)
        {
            Destroy(GreenStart.gameObject);
        }
        else if(YellowStart != null)
        {
            Destroy(YellowStart.gameObject);
        }
        else if(OrangeStart != null)
        {
            Destroy(OrangeStart.gameObject);
        }
    }
}
