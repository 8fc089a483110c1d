// DOTween's Ease (DG.Tweening): working replacement; EaseFunction maps a tween's elapsed share to its value share.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset,
		Linear,
		InSine,
		OutSine,
		InOutSine,
		InQuad,
		OutQuad,
		InOutQuad,
		InCubic,
		OutCubic,
		InOutCubic,
		/// <summary>
		/// From InCirc on, the numbers differ from DOTween's Ease, which puts the quart, quint and
		/// expo eases before InCirc, so eases stored as integers do not carry over.
		/// </summary>
		InCirc,
		OutCirc,
		InBack,
		OutBack,
		InOutBack
	}

	internal static class EaseFunction
	{
		private const float Back = 1.70158f;

		public static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1f) / 2f;
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (-2f * t + 2f) * (-2f * t + 2f) / 2f;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
				case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
				case Ease.OutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
				case Ease.OutBack: return 1f + (Back + 1f) * (float)Math.Pow(t - 1f, 3) + Back * (t - 1f) * (t - 1f);
				case Ease.InOutBack:
					const float b = Back * 1.525f;
					return t < 0.5f
						? (2f * t) * (2f * t) * ((b + 1f) * 2f * t - b) / 2f
						: ((2f * t - 2f) * (2f * t - 2f) * ((b + 1f) * (t * 2f - 2f) + b) + 2f) / 2f;
				default: return 1f - (1f - t) * (1f - t); // OutQuad, DOTween's default ease
			}
		}
	}
}
