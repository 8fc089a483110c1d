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
		internal TweenCallback OnStartCallback;
		internal TweenCallback OnKillCallback;
		internal UnityEngine.AnimationCurve EaseCurve;
		private bool m_started;
		internal float Delay;
		internal int Loops = 1;
		internal LoopType LoopType;
		private int m_loop;

		/// <summary>Moves the tween's value to the given share (0..1) of its run.</summary>
		internal abstract void Apply(float position);

		/// <summary>Advances the tween by the given seconds; tells whether it has come to its end.</summary>
		internal bool Advance(float deltaTime)
		{
			if (Killed)
				return true;
			if (!Playing)
				return false;
			if (Delay > 0f)
			{
				Delay -= deltaTime;
				if (Delay > 0f)
					return false;
				deltaTime = -Delay;
			}
			if (!m_started)
			{
				m_started = true;
				OnStartCallback?.Invoke();
			}
			Elapsed += deltaTime;
			// A loop that ends starts the next one (backwards for a yoyo); -1 loops for ever.
			while (Duration > 0f && Elapsed >= Duration && (Loops < 0 || m_loop < Loops - 1))
			{
				Elapsed -= Duration;
				m_loop++;
			}
			bool done = Elapsed >= Duration;
			float position = Duration <= 0f ? 1f : System.Math.Min(Elapsed / Duration, 1f);
			Apply(LoopType == LoopType.Yoyo && m_loop % 2 == 1 ? 1f - position : position);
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
			OnKillCallback?.Invoke();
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
			OnKillCallback?.Invoke();
		}
	}
}
