// Stand-in for Unity's AudioSource, written for this project: starting a clip prints "♪ <object>: <clip>"; isPlaying follows the clip's
// length on the stand-in clock (Time.time). playOnAwake is not modelled: a source sounds only when a script plays it.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public bool loop;
		public float volume = 1f;
		public AudioClip clip;
		[System.NonSerialized] AudioClip playing;
		[System.NonSerialized] float startedAt, oneShotsEnd = float.MinValue;

		// Giving the source another clip stops what it was playing, as in Unity.
		public bool isPlaying
		{
			get
			{
				float now = Time.time;
				return now < oneShotsEnd || playing != null && playing == clip && (loop || now < startedAt + clip.length);
			}
		}

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			if (clip == null || !Audible())
				return;
			playing = clip;
			startedAt = Time.time + delay;
			Announce(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null || !Audible())
				return;
			oneShotsEnd = Mathf.Max(oneShotsEnd, Time.time + clip.length);
			Announce(clip);
		}

		public void Stop()
		{
			playing = null;
			oneShotsEnd = float.MinValue;
		}

		void OnDisable() { Stop(); }

		bool Audible()
		{
			if (isActiveAndEnabled)
				return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		void Announce(AudioClip c) { Host.Print("♪ " + gameObject.name + ": " + c.name); }
	}
}
