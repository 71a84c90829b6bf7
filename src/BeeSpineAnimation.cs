/*
 * Plays clips on track 0 of a Spine bee skeleton: Happy, Idle and Saying_No are started by public
 * calls, and a Complete handler subscribed in Start moves the one-shot Happy and Saying_No clips
 * back to a looping Idle. The first awakened instance is kept in a static field.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class BeeSpineAnimation : MonoBehaviour {

	public static BeeSpineAnimation instance;
	public SkeletonAnimation  BEESkeletonAnimation;

	void Awake (){

		if (instance == null) {
			instance = this;
		}
	}
		
	void OnEnable(){
		BEESkeletonAnimation = GetComponent<SkeletonAnimation> (); 
	}

	void Start () {

		BEESkeletonAnimation.state.Complete += BeeAnimationsCompleteCallbacks;

		}

	void OnDestroy()
	{
		//unsubscribe from the complete events before destroying the object
		BEESkeletonAnimation.state.Complete -= BeeAnimationsCompleteCallbacks;
		instance = null;
	}
		
	public void Happy()
	{
		if(BEESkeletonAnimation != null)
		{
			BEESkeletonAnimation.state.ClearTracks ();
			BEESkeletonAnimation.state.SetAnimation (0, "Happy", false);

		}
	}
		
	public void idle()
	{
		// The text-form check keeps a repeated call from restarting Idle while it already plays.
		if(BEESkeletonAnimation != null && !BEESkeletonAnimation.state.ToString ().Equals("Idle"))
		{
			BEESkeletonAnimation.state.ClearTracks ();
			BEESkeletonAnimation.state.SetAnimation (0, "Idle",true);
		}
	}
		
	//Wrong Toy animation caller function..
	public void SayNo()
	{
		BEESkeletonAnimation.state.ClearTracks ();
		BEESkeletonAnimation.state.SetAnimation (0, "Saying_No", false);
	}
		
	private void BeeAnimationsCompleteCallbacks(AnimationState state,int trackIndex,int loopCount)
	{
		// Idle loops, so its passes match neither branch and nothing is requeued.
		if(state.ToString ().Equals ("Saying_No"))
		{
			BEESkeletonAnimation.state.ClearTracks ();
			BEESkeletonAnimation.state.SetAnimation (0, "Idle", true);
		}
		else if(state.ToString ().Equals ("Happy"))
		{
			BEESkeletonAnimation.state.ClearTracks ();
			BEESkeletonAnimation.state.SetAnimation (0, "Idle", true);
		}
	}
}
