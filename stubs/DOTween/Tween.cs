// DOTween's Tween (DG.Tweening): working replacement; a tween advanced by the engine's time eases its value from start to end, then runs its callbacks.
namespace DG.Tweening
{
	public abstract class Tween
	{
		internal float Duration;
		internal float Elapsed;
		internal Ease EaseType = Ease.OutQuad;
		internal bool Playing = true;
		internal bool Killed;
		internal TweenCallback OnCompleteCallback;

		/// <summary>Moves the tween's value to the given share (0..1) of its run.</summary>
		internal abstract void Apply(float position);

		/// <summary>Advances the tween by the given seconds; tells whether it has come to its end.</summary>
		internal bool Advance(float deltaTime)
		{
			if (Killed)
				return true;
			if (!Playing)
				return false;
			Elapsed += deltaTime;
			bool done = Elapsed >= Duration;
			Apply(Duration <= 0f ? 1f : System.Math.Min(Elapsed / Duration, 1f));
			if (done)
				Complete();
			return done;
		}

		internal void Complete()
		{
			if (Killed)
				return;
			Killed = true;
			OnCompleteCallback?.Invoke();
		}

		internal void Kill(bool complete)
		{
			if (Killed)
				return;
			if (complete)
			{
				Apply(1f);
				Complete();
				return;
			}
			Killed = true;
		}
	}
}
