// UnityEngine.Debug: working replacement; messages go to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		public static void Log(object message, Object context) => Log(message);

		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

		public static void LogWarning(object message, Object context) => LogWarning(message);

		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

		public static void LogError(object message, Object context) => LogError(message);

		/// <summary>
		/// This draws nothing; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}

		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);

		public static void LogException(Exception exception, Object context) => LogException(exception);

		public static void Assert(bool condition, object message = null)
		{
			if (!condition)
				LogError("Assertion failed: " + message);
		}
	}
}
