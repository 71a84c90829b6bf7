// Stand-in for DOTween's Tween/Tweener and their chained settings, written for this project: a tween is a
// start-value capture plus a setter fed the eased progress, advanced by the [DOTween] runner on the stand-in clock.
using System;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo }

	public class Tween
	{
		internal object target, id;
		internal float duration, delay, delayLeft, elapsed;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool started, playing = true, alive = true, complete, autoKill = true;
		internal Action startup;
		internal Action<float> apply;
		internal TweenCallback onStart, onUpdate, onComplete;

		internal void Tick(float dt)
		{
			if (delayLeft > 0)
			{
				delayLeft -= dt;
				if (delayLeft > 0)
					return;
				dt = -delayLeft;
				delayLeft = 0;
			}
			if (!started)
			{
				started = true;
				startup?.Invoke();
				onStart?.Invoke();
				if (!alive || !playing)
					return;
			}
			elapsed += dt;
			while (duration <= 0 || elapsed >= duration - 1e-4f)
			{
				loopsDone++;
				if (loops > 0 && loopsDone >= loops)
				{
					Finish();
					return;
				}
				if (duration <= 0)
				{
					elapsed = 0;
					break;
				}
				elapsed -= duration;
			}
			Apply(duration > 0 ? elapsed / duration : 1, loopsDone);
			onUpdate?.Invoke();
		}

		void Apply(float t, int loop)
		{
			apply(EaseCurve.Evaluate(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t));
		}

		void Finish()
		{
			Apply(1, loopsDone - 1);
			onUpdate?.Invoke();
			complete = true;
			playing = false;
			if (autoKill)
				alive = false;
			onComplete?.Invoke();
		}

		internal void Restart()
		{
			if (started)
				Apply(0, 0);
			elapsed = 0;
			loopsDone = 0;
			delayLeft = delay;
			complete = false;
			playing = true;
		}
	}

	/// <summary>
	/// Tweener adds nothing to Tween in this stub, unlike DOTween, whose Tweener also offers
	/// ChangeEndValue, ChangeStartValue and ChangeValues to retarget a running tween.
	/// </summary>
	public class Tweener : Tween
	{
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = t.delayLeft = delay;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}
