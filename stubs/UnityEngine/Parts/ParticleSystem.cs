// Stand-in for Unity's ParticleSystem, written for this project: nothing is simulated; the scripts only switch its emission module's enabled flag.
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			public bool enabled { set { } }
		}

		public EmissionModule emission { get { return new EmissionModule(); } }
	}
}
