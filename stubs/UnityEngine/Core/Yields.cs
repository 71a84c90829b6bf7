// Stand-in for Unity's yield instructions (WaitForSeconds, WaitForEndOfFrame, Coroutine, AsyncOperation), written for this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int yieldFrame;
		internal double resumeAt;
		internal bool done;
	}

	/// <summary>
	/// Unity's AsyncOperation also has progress, priority, allowSceneActivation and a completed
	/// event; this stub has only isDone.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

}
