// UnityEngine.Time: working replacement; EngineHost advances it each frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// Here this value only changes when a frame advances; in Unity it keeps advancing within a
		/// frame.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => time;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}
}
