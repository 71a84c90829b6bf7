// Stand-in for Unity's VideoPlayer, written for this project: nothing is decoded; the host ends a video with FinishForHost().
namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		public event EventHandler loopPointReached;

		public void FinishForHost() { loopPointReached?.Invoke(this); }
	}
}
