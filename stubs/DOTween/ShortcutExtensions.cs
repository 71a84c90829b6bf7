// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade...), written for this project: each captures its
// start value when the tween starts (after any delay) and writes the eased value to the target every update.
using System;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float e) => a + (b - a) * e;

		static Vector3 Lerp(Vector3 a, Vector3 b, float e) => new Vector3(Lerp(a.x, b.x, e), Lerp(a.y, b.y, e), Lerp(a.z, b.z, e));

		static Color Lerp(Color a, Color b, float e) => new Color(Lerp(a.r, b.r, e), Lerp(a.g, b.g, e), Lerp(a.b, b.b, e), Lerp(a.a, b.a, e));

		static float Snap(float v, bool snapping) => snapping ? MathF.Round(v) : v;

		static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;

		internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping = false)
		{
			Vector3 from = default;
			return DOTween.To(target, duration, () => from = get(), e => set(Snap(Lerp(from, end, e), snapping)));
		}

		internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration, bool snapping = false)
		{
			float from = 0;
			return DOTween.To(target, duration, () => from = get(), e => set(Snap(Lerp(from, end, e), snapping)));
		}

		internal static Tweener ColorTo(object target, Func<Color> get, Action<Color> set, Color end, float duration)
		{
			Color from = default;
			return DOTween.To(target, duration, () => from = get(), e => set(Lerp(from, end, e)));
		}

		internal static Tweener Punch(object target, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			Vector3 from = default;
			float halfSwings = 1 + 2 * MathF.Round(vibrato * duration);
			Tweener t = DOTween.To(target, duration, () => from = get(), e =>
			{
				float s = MathF.Sin(MathF.PI * halfSwings * e) * (1 - e);
				set(from + punch * (s < 0 ? s * elasticity : s));
			});
			t.ease = Ease.Linear;
			return t;
		}

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
			=> Vector(t, () => t.position, v => t.position = v, endValue, duration, snapping);

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
			=> Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping);

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
			=> Float(t, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), endValue, duration, snapping);

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
			=> Float(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration, snapping);

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
			=> Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);

		public static Tweener DOScale(this Transform t, float endValue, float duration)
			=> t.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOScaleX(this Transform t, float endValue, float duration)
			=> Float(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue, duration);

		public static Tweener DOBlendableScaleBy(this Transform t, Vector3 byValue, float duration)
		{
			float last = 0;
			return DOTween.To(t, duration, () => last = 0, e =>
			{
				t.localScale += byValue * (e - last);
				last = e;
			});
		}

		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
			=> Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity);

		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
			=> Punch(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato, elasticity);

		/// <summary>
		/// gizmoColor is ignored here, so the path is never drawn; DOTween draws it in that colour
		/// in the Scene view while the tween runs with gizmos shown. Only the straight-segment path
		/// exists, starting from the position the target has when the tween starts.
		/// </summary>
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			Path p = null;
			return DOTween.To(t, duration, () =>
			{
				Vector3[] points = new Vector3[path.Length + 1];
				points[0] = t.position;
				path.CopyTo(points, 1);
				p = new Path(points);
			}, e => t.position = p.GetPoint(e));
		}

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
			=> Vector(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration, snapping);

		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false)
			=> Float(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration, snapping);

		public static Tweener DOAnchorPosY(this RectTransform t, float endValue, float duration, bool snapping = false)
			=> Float(t, () => t.anchoredPosition.y, y => t.anchoredPosition = new Vector2(t.anchoredPosition.x, y), endValue, duration, snapping);

		public static Tweener DOColor(this Graphic g, Color endValue, float duration)
			=> ColorTo(g, () => g.color, c => g.color = c, endValue, duration);

		public static Tweener DOFade(this Graphic g, float endValue, float duration)
			=> Float(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration);

		public static Tweener DOBlendableColor(this Graphic g, Color endValue, float duration)
		{
			Color diff = default;
			float last = 0;
			return DOTween.To(g, duration, () =>
			{
				diff = new Color(endValue.r - g.color.r, endValue.g - g.color.g, endValue.b - g.color.b, endValue.a - g.color.a);
				last = 0;
			}, e =>
			{
				Color c = g.color;
				float d = e - last;
				g.color = new Color(c.r + diff.r * d, c.g + diff.g * d, c.b + diff.b * d, c.a + diff.a * d);
				last = e;
			});
		}

		public static Tweener DOFillAmount(this Image i, float endValue, float duration)
			=> Float(i, () => i.fillAmount, f => i.fillAmount = f, endValue, duration);

		public static Tweener DOFade(this AudioSource a, float endValue, float duration)
			=> Float(a, () => a.volume, v => a.volume = v, endValue, duration);

		/// <summary>
		/// This stub has no complete argument, so a killed tween always stays where it stopped, as
		/// DOTween's DOKill does only with its default complete = false; a tween can't be jumped to
		/// its end value here.
		/// </summary>
		public static int DOKill(this Component c)
			=> DOTween.Kill(c);
	}
}
