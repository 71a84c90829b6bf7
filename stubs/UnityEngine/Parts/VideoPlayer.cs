// Stand-in for Unity's VideoPlayer, written for this project: nothing is decoded; the host ends a video with FinishForHost().
namespace UnityEngine.Video
{
	public sealed class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);

		public string url;
		public bool isLooping;
		[System.NonSerialized] bool playing;

		public event EventHandler loopPointReached;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }

		public void FinishForHost()
		{
			playing = isLooping;
			loopPointReached?.Invoke(this);
		}
	}
}
