// Stand-in for Unity's Animator (and the StateMachineBehaviour/AnimatorStateInfo signatures), written for this project: no animation
// runs; the Animator records the triggers it is given, the last one in LastTrigger for the host's show.
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		[System.NonSerialized] public string LastTrigger;

		public void SetTrigger(string name) { LastTrigger = name; }
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;

		public bool IsName(string name) { return stateName == name; }
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
