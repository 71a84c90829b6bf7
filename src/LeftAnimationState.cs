/*
 * Reacts to an Animator state being entered or left, telling the "Leaf-open" and "Leaf-close"
 * states apart by name.
 */
using UnityEngine;

public class LeftAnimationState : StateMachineBehaviour
{

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// IsName matches the state's name or its full path, so any other state in the layer passes
		// through both branches untouched.
		if (stateInfo.IsName("Leaf-open"))
		{
			
		}
		else if (stateInfo.IsName("Leaf-close"))
		{

		}
	}

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if (stateInfo.IsName("Leaf-open"))
		{
			
		}
		else if (stateInfo.IsName("Leaf-close"))
		{
			
		}
	}
}
