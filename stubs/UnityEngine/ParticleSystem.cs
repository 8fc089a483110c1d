// UnityEngine.ParticleSystem: plain stand-in that keeps its playing state and start colour only.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;

		public void Stop() => isPlaying = false;

		public void Play(bool withChildren) => Play();

		/// <summary>A system is alive while it plays (the stand-in emits no particles).</summary>
		public bool IsAlive(bool withChildren) => isPlaying;

		public void Simulate(float t, bool withChildren, bool restart)
		{
		}

		[SerializeField]
		private Color m_StartColor = Color.white;

		public MainModule main => new MainModule(this);

		/// <summary>The main settings: a view onto its particle system, as in Unity.</summary>
		public struct MainModule
		{
			private readonly ParticleSystem m_system;

			internal MainModule(ParticleSystem system) => m_system = system;

			public Color startColor { get => m_system.m_StartColor; set => m_system.m_StartColor = value; }
		}
	}
}
