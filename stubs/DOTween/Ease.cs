// Stand-in for DOTween's Ease enum and easing curves, written for this project: the Penner-style shapes that the
// scripts and views use, close enough to the real ones for timing and end values.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Linear, OutQuad, InCubic, InBack, OutBack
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
				case Ease.InCubic: return In(t, 3);
				case Ease.InBack: return 2.70158f * t * t * t - 1.70158f * t * t;
				case Ease.OutBack: return 1 - Evaluate(Ease.InBack, 1 - t);
				default: return Out(t, 2);
			}
		}

		static float In(float t, int p) => MathF.Pow(t, p);

		static float Out(float t, int p) => 1 - MathF.Pow(1 - t, p);
	}
}
