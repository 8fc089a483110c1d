// Firebase app (Firebase, Firebase.Extensions): plain stand-in; the dependencies are always available and each task completes at once.
using System;
using System.Threading.Tasks;

namespace Firebase
{
	public enum DependencyStatus
	{
		Available,
		UnavailableDisabled,
		UnavailableInvalid,
		UnavilableMissing,
		UnavailablePermission,
		UnavailableUpdaterequired,
		UnavailableUpdating,
		UnavailableOther
	}

	public sealed class FirebaseApp
	{
		public static FirebaseApp DefaultInstance { get; } = new FirebaseApp();

		public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
	}
}

namespace Firebase.Extensions
{
	public static class TaskExtension
	{
		/// <summary>The stand-in's tasks are complete when handed out, so the continuation runs now, on the caller's (main) thread.</summary>
		public static Task ContinueWithOnMainThread(this Task task, Action<Task> continuation)
		{
			task.Wait();
			continuation(task);
			return Task.CompletedTask;
		}

		public static Task ContinueWithOnMainThread<T>(this Task<T> task, Action<Task<T>> continuation)
		{
			task.Wait();
			continuation(task);
			return Task.CompletedTask;
		}
	}
}
