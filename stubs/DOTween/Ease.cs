// Stand-in for DOTween's Ease enum and easing curves, written for this project: the usual Penner-style shapes,
// close enough to the real ones for timing and end values.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
	}

	static class EaseCurve
	{
		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0 || t >= 1)
				return t <= 0 ? 0 : 1;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - MathF.Cos(t * MathF.PI / 2);
				case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2);
				case Ease.InOutSine: return (1 - MathF.Cos(t * MathF.PI)) / 2;
				case Ease.InQuad: return In(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InQuart: return In(t, 4);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InQuint: return In(t, 5);
				case Ease.OutQuint: return Out(t, 5);
				case Ease.InOutQuint: return InOut(t, 5);
				case Ease.InExpo: return MathF.Pow(2, 10 * (t - 1));
				case Ease.OutExpo: return 1 - MathF.Pow(2, -10 * t);
				case Ease.InOutExpo: return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, -20 * t + 10)) / 2;
				case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
				case Ease.OutCirc: return MathF.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutCirc: return t < 0.5f ? (1 - MathF.Sqrt(1 - 4 * t * t)) / 2 : (MathF.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
				case Ease.InElastic: return 1 - Evaluate(Ease.OutElastic, 1 - t);
				case Ease.OutElastic: return MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1;
				case Ease.InOutElastic: return t < 0.5f ? Evaluate(Ease.InElastic, 2 * t) / 2 : (1 + Evaluate(Ease.OutElastic, 2 * t - 1)) / 2;
				case Ease.InBack: return 2.70158f * t * t * t - 1.70158f * t * t;
				case Ease.OutBack: return 1 - Evaluate(Ease.InBack, 1 - t);
				case Ease.InOutBack: return t < 0.5f ? Evaluate(Ease.InBack, 2 * t) / 2 : (1 + Evaluate(Ease.OutBack, 2 * t - 1)) / 2;
				case Ease.InBounce: return 1 - Evaluate(Ease.OutBounce, 1 - t);
				case Ease.OutBounce:
					if (t < 1 / 2.75f)
						return 7.5625f * t * t;
					if (t < 2 / 2.75f)
						return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
					if (t < 2.5f / 2.75f)
						return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
					return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
				case Ease.InOutBounce: return t < 0.5f ? Evaluate(Ease.InBounce, 2 * t) / 2 : (1 + Evaluate(Ease.OutBounce, 2 * t - 1)) / 2;
				default: return Out(t, 2);
			}
		}

		static float In(float t, int p) => MathF.Pow(t, p);

		static float Out(float t, int p) => 1 - MathF.Pow(1 - t, p);

		static float InOut(float t, int p) => t < 0.5f ? In(2 * t, p) / 2 : 1 - In(2 - 2 * t, p) / 2;
	}
}
