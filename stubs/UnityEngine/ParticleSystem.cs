// UnityEngine.ParticleSystem: plain stand-in that keeps its playing state only.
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
	}
}
