/*
 * Runs the home screen's Spine lion and crane, which together place five house parts one at a
 * time. Lion Idle completions queue a Step_1/Step_2 sequence: Step_1's start raises the crane,
 * whose Up completion shows the next crane part, and Step_2's start lowers it. The Down clip's
 * Object_Put event then swaps that crane part for the matching house part and advances
 * currentPickedPart. The flags introAnimDone, CrainAnimStarted, CallHandleIdleState and
 * houseAnimCompleted gate each stage, and StartAnim_Crain resets both skeletons and re-shows parts
 * already placed.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class MainScreen_Anim : MonoBehaviour {
	
	public Transform Obj_Lion;
	public Transform Obj_Crain;
	private SkeletonAnimation Lion_Anim;
	private SkeletonAnimation Crain_Anim;
	/// <summary>
	/// Index of the last house part placed, or -1 before any; StartAnim_Crain re-shows parts 0
	/// through this value.
	/// </summary>
	[NonSerialized]
	public int Count_Homepart = -1;  
	[Header("HomePart - Craine :")]
	public GameObject[] CrainePart = new GameObject[5];
	[Header("HomePart - Craine :")]
	public GameObject[] HomePart = new GameObject[5];
	public static MainScreen_Anim instance;
	private bool CrainAnimStarted=false;
	private bool houseAnimCompleted=false;
	private bool introAnimDone=false;
	private bool CallHandleIdleState = true;
	/// <summary>
	/// Index of the part the crane carries next; it starts at -1, becomes 0 on the first Up, and
	/// reaching 5 marks the house complete.
	/// </summary>
	private int currentPickedPart = -1;

	[SerializeField] AudioClip LionSayHiSound;
	[SerializeField] AudioClip gladUrHereSound;
	[SerializeField] AudioClip ToyPutSound;
    [SerializeField] AudioClip remoteSound;

    void Awake(){
		if(instance == null){
			instance = this;
		}
	}

	public void StartAnim_Crain(){
		GetComponent<ScreenScale> ().callResoUpdater ();
		// Reuses OnDisable to hide every part and reset both skeletons; the reset is skipped until
		// Start has fetched the skeletons.
		OnDisable ();
		ActivateHomeParts ();
        if (!houseAnimCompleted)
        {   
            if (!introAnimDone)  // Intro animation
            {
                Lion_Anim.state.ClearTracks();
                Lion_Anim.state.SetAnimation(0, "M_M_Hi", false);
                Lion_Anim.state.AddAnimation(0, "M_M_Idle", false, 0f);
            }
            else
            {
                CallHandleIdleState = true; //On coming back to home scene..
                Lion_Anim.state.ClearTracks();
				Lion_Anim.state.SetAnimation (0, "M_M_Idle", false);
            }
        }
        else    // when crain animation finished
        {
            CallHandleIdleState = true;
            Lion_Anim.state.ClearTracks();
            Lion_Anim.state.SetAnimation(0, "M_M_Idle", true);
        }

    }

	void OnDisable(){
		foreach (GameObject item in CrainePart) {
			item.SetActive (false);
		}
		foreach (GameObject item in HomePart) {
			item.SetActive (false);
		}
		if (Lion_Anim == null)	// not started yet
			return;
		Lion_Anim.state.ClearTracks ();
		Lion_Anim.state.SetAnimation (0, "M_M_Idle", false);
		Crain_Anim.state.ClearTracks ();
		Crain_Anim.state.SetAnimation (0, "Idle_R", false);

	}
	
	private void ActivateHomeParts ()
	{
		if(Count_Homepart != -1){
			for (int i = 0; i <= Count_Homepart; i++) {
				ActiveCraineHomePart (false, i);
			}
		}
	}
	
	void Start () {
		Lion_Anim = Obj_Lion.GetComponent<SkeletonAnimation> ();
		Crain_Anim = Obj_Crain.GetComponent<SkeletonAnimation> ();
		Lion_Anim.state.Complete += Lion_Anim_state_Complete;
		Lion_Anim.state.Start += Lion_Anim_state_Start;
		Crain_Anim.state.Complete += Crain_Anim_state_Complete;
		Crain_Anim.state.Event += Crain_Anim_state_Event;
	}

	void Lion_Anim_state_Start (Spine.AnimationState state, int trackIndex)
	{
		// Only the first Hi start plays the greeting sound and unlocks HandleAfterIdleState; later
		// Hi starts, queued inside each crane cycle, play the hi sound instead.
		if (state.ToString ().Equals ("M_M_Hi")) {
			if(!introAnimDone){
				introAnimDone = true;
				Invoke ("GladUrHereSound", 0.15f);
				CrainAnimStarted =  true;
			}else{
				Invoke ("LionSayHi", 0.15f);
			}
		}
		if (state.ToString ().Equals ("Step_1")) {
            // Crane moves are timed off the lion's clips: up 1.3 s after Step_1 starts, down 0.2 s
            // after Step_2 starts.
            Invoke ("CallCrainUp", 1.3f);
		}
		if (state.ToString ().Equals ("Step_2")) {
			
			Invoke ("CallCrainDown",0.2f);

			
		}
	}

	void CallCrainUp(){
        Crain_Anim.state.ClearTracks();
        Crain_Anim.state.SetAnimation(0, "Up", false);
        Invoke ("CrainSound",0.1f);
	}
	void CallCrainDown(){
		// Re-arms HandleAfterIdleState so the Idle queued after Step_2 starts the next cycle when
		// it completes.
		CallHandleIdleState = true;
        Crain_Anim.state.ClearTracks();
		Invoke ("CrainSound",0.1f);
		Crain_Anim.state.SetAnimation(0, "Down", false);
		Crain_Anim.state.AddAnimation (0, "Idle_R", false, 0f);
	}

	void Crain_Anim_state_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (e.Data.name == "Object_Put") {
			// Example: with currentPickedPart 2, part 2 moves from crane to house, Count_Homepart
			// becomes 2 and currentPickedPart 3; after part 4 it reaches 5 and the house is
			// complete.
			Count_Homepart = currentPickedPart;
			CrainePart[Count_Homepart].SetActive (false);
			HomePart[Count_Homepart].SetActive (true);
			ToyPut_Sound ();
			if(Count_Homepart == 0 || Count_Homepart == 1){
				HouseSmokeParticle (HomePart[Count_Homepart]);
			}
			Invoke ("SetCraine", 0.78f);
			currentPickedPart++;
			if(currentPickedPart == 5){
				houseAnimCompleted = true;	
			}
		}
	}

	void SetCraine(){		
		// Slides the crane to Y -630 over half a second, 0.78 s after the drop.
		Obj_Crain.GetComponent<RectTransform> ().DOAnchorPosY (-630f, 0.5f);
	}

	void Crain_Anim_state_Complete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (state.ToString ().Equals ("Up")) {
			ActiveCraineHomePart ();
		}
	}

	void Lion_Anim_state_Complete (Spine.AnimationState state, int trackIndex, int loopCount)
	{

		if (state.ToString ().Equals ("M_M_Idle")) {
			// Idle completions are ignored until the intro Hi has started.
			if(CrainAnimStarted){
				HandleAfterIdleState (loopCount);
			}
		}
	}


    void HandleAfterIdleState(int loopCount)
    {
        if (CallHandleIdleState)
        {
            if (houseAnimCompleted)
            {
                // On the eighth completed pass of the looping Idle this queues Idle_EB and Hi
                // before a new looping Idle, whose own count then starts over.
                if (loopCount == 8)
                {
                    Lion_Anim.state.ClearTracks();
                    Lion_Anim.state.SetAnimation(0, "M_M_Idle_EB", false);
                    Lion_Anim.state.AddAnimation(0, "M_M_Hi", false, 0f);
                    Lion_Anim.state.AddAnimation(0, "M_M_Idle", true, 0f);
                }
            }
            else
            {
                // Replaces the current entry without clearing: Step_1 raises the crane, Step_2
                // lowers it, and the trailing Idle loops only when the last part (index 4) is
                // carried.
                Lion_Anim.state.SetAnimation(0, "Step_1", false);
                Lion_Anim.state.AddAnimation(0, "M_M_Hi", false, 0f);
                Lion_Anim.state.AddAnimation(0, "M_M_Idle", false, 0f);
                Lion_Anim.state.AddAnimation(0, "Step_2", false, 0f);
                Lion_Anim.state.AddAnimation(0, "M_M_Idle", currentPickedPart == 4 ? true : false, 0f); // Last time my lion will be Idle forever
                // Cleared so the Idles inside this queue don't start another cycle; CallCrainDown
                // sets it again.
                CallHandleIdleState = false;
            }
        }
    }

    // Active Crain Or active Home part
    private void ActiveCraineHomePart(bool isCrainPart = true,int partIndex = -1){
		//crain
		if (partIndex == -1) {
			if (currentPickedPart == -1) {
				currentPickedPart = 0;
			}
			partIndex = currentPickedPart;
			currentPickedPart = currentPickedPart== -1 ? 0: currentPickedPart;
		}
		if(isCrainPart){
			switch (partIndex) {
				case 0:
					Obj_Crain.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-615f, -588f, -1);		
					break;
				case 1:
					Obj_Crain.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-672f, -598f, -1f);		
					break;
				case 2:
					Obj_Crain.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-678f, -530f, -1f);		
					break;
				case 3:
					Obj_Crain.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-630f, -520f, -1f);		
					break;
				case 4:
					Obj_Crain.GetComponent<RectTransform> ().anchoredPosition3D = new Vector3 (-698f, -497f, -1f);
					break;
				default:
					
					break;
			}
			CrainePart [partIndex].SetActive (true);
		}else{
			// Restoring part 4 on re-entry marks the house complete, so StartAnim_Crain loops
			// Idle.
			if(partIndex == 4){
				houseAnimCompleted = true;
			}
			HomePart [partIndex].SetActive (true);
		}
		
	}

	void LionSayHi(){
		// Each sound plays only when enabled and the main screen is on top and active, so a
		// delayed Invoke firing after the screen changed stays silent.
		if (AudioManager.Instance.isSoundEnabled  && (StackManager.Instance.PeekScreen().name == "MainScreen" && MainScreen.Instance.gameObject.activeSelf)) {
			GetComponent<AudioSource> ().PlayOneShot (LionSayHiSound);
		}
	}

	void GladUrHereSound(){
		if (AudioManager.Instance.isSoundEnabled  && (StackManager.Instance.PeekScreen().name == "MainScreen" && MainScreen.Instance.gameObject.activeSelf)) {
			GetComponent<AudioSource> ().PlayOneShot (gladUrHereSound);
		}
	}

	void ToyPut_Sound(){
		if (AudioManager.Instance.isSoundEnabled   && (StackManager.Instance.PeekScreen().name == "MainScreen" && MainScreen.Instance.gameObject.activeSelf)) {
			GetComponent<AudioSource> ().PlayOneShot (ToyPutSound);
		}
	}

    void CrainSound()
    {
        if (AudioManager.Instance.isSoundEnabled   && (StackManager.Instance.PeekScreen().name == "MainScreen" && MainScreen.Instance.gameObject.activeSelf))
        {
            GetComponent<AudioSource>().PlayOneShot(remoteSound);
        }
    }

	void HouseSmokeParticle(GameObject ParticleParent){
		Transform particle = ParticleSpawner.ParticlePool.Spawn ("house_smoke");
		particle.SetParent (ParticleParent.transform);
		// The pooled smoke is parented to the house part and set 30 units below its anchor.
		particle.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0f,-30f, 2f);
	}

	void OnDestroy(){
		Lion_Anim.state.Complete -= Lion_Anim_state_Complete;
		Lion_Anim.state.Start -= Lion_Anim_state_Start;
		Crain_Anim.state.Complete -= Crain_Anim_state_Complete;
		Crain_Anim.state.Event -= Crain_Anim_state_Event;
	}
}
