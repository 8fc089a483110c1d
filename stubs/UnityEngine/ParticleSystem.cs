// UnityEngine.ParticleSystem: plain stand-in that keeps its playing state and main settings only.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public MainModule main { get; } = new MainModule();

		public class MainModule
		{
			public float gravityModifier { get; set; }

			public Color startColor { get; set; } = Color.white;
		}

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void Play(bool withChildren) => Play();

		/// <summary>A system is alive while it plays (the stand-in emits no particles).</summary>
		public bool IsAlive(bool withChildren) => isPlaying;

		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}
}
