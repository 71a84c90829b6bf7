// Stand-in for Unity's ParticleSystem, written for this project: play state and an emission module that writes through to its system.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		bool emitting = true;
		[System.NonSerialized] bool playing;

		public struct EmissionModule
		{
			readonly ParticleSystem system;

			internal EmissionModule(ParticleSystem system) { this.system = system; }

			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}

		public EmissionModule emission { get { return new EmissionModule(this); } }
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Clear() { }
	}
}
