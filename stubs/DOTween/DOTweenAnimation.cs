// Stand-in for DOTween Pro's DOTweenAnimation component, written for this project: the view gives the tween (type,
// end value, duration, delay, ease, loops, id); it is made on Start (playing when autoPlay, else paused) and played,
// restarted or killed by id from the scripts. Its tween carries the id, so DOTween.Kill(id) reaches it too.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum DOTweenAnimationType { None, Move, LocalMove, AnchorPos, LocalRotate, Scale, UIWidthHeight, Color, Fade, PunchPosition, PunchRotation, PunchScale }

	public class DOTweenAnimation : MonoBehaviour
	{
		public string id = "";
		public DOTweenAnimationType animationType;
		public float duration = 1;
		public float delay;
		public Ease easeType = Ease.OutQuad;
		public int loops = 1;
		public LoopType loopType;
		public bool isRelative;
		public bool autoPlay = true;
		public bool autoKill = true;
		public float endValueFloat;
		public Vector3 endValueV3;
		public Color endValueColor = new Color(1, 1, 1, 1);
		[NonSerialized] Tween tween;

		void Start()
		{
			if (tween == null)
				CreateTween();
		}

		public void CreateTween()
		{
			DOKill();
			Transform t = transform;
			RectTransform rt = GetComponent<RectTransform>();
			Graphic g = GetComponent<Graphic>();
			switch (animationType)
			{
				case DOTweenAnimationType.Move: tween = ShortcutExtensions.Vector(t, () => t.position, v => t.position = v, endValueV3, duration, false, isRelative); break;
				case DOTweenAnimationType.LocalMove: tween = ShortcutExtensions.Vector(t, () => t.localPosition, v => t.localPosition = v, endValueV3, duration, false, isRelative); break;
				case DOTweenAnimationType.AnchorPos: tween = ShortcutExtensions.Vector(rt, () => rt.anchoredPosition3D, v => rt.anchoredPosition3D = v, endValueV3, duration, false, isRelative); break;
				case DOTweenAnimationType.LocalRotate: tween = LocalRotate(t); break;
				case DOTweenAnimationType.Scale: tween = ShortcutExtensions.Vector(t, () => t.localScale, v => t.localScale = v, endValueV3, duration, false, isRelative); break;
				case DOTweenAnimationType.UIWidthHeight: tween = ShortcutExtensions.Vector(rt, () => rt.sizeDelta, v => rt.sizeDelta = v, endValueV3, duration, false, isRelative); break;
				case DOTweenAnimationType.Color: tween = g.DOColor(endValueColor, duration); break;
				case DOTweenAnimationType.Fade: tween = g.DOFade(endValueFloat, duration); break;
				case DOTweenAnimationType.PunchPosition: tween = ShortcutExtensions.Punch(t, () => t.localPosition, v => t.localPosition = v, endValueV3, duration, 10, 1); break;
				case DOTweenAnimationType.PunchRotation: tween = t.DOPunchRotation(endValueV3, duration); break;
				case DOTweenAnimationType.PunchScale: tween = t.DOPunchScale(endValueV3, duration); break;
				default: return;
			}
			tween.id = id;
			tween.autoKill = autoKill;
			tween.playing = autoPlay;
			if (animationType < DOTweenAnimationType.PunchPosition)
				tween.SetEase(easeType);
			tween.SetDelay(delay).SetLoops(loops, loopType);
		}

		Tween LocalRotate(Transform t)
		{
			Vector3 from = default, to = default;
			return DOTween.To(t, duration, () =>
			{
				from = t.localEulerAngles;
				to = isRelative ? from + endValueV3 : from + new Vector3(Wrap(endValueV3.x - from.x), Wrap(endValueV3.y - from.y), Wrap(endValueV3.z - from.z));
			}, e => t.localEulerAngles = from + (to - from) * e);
		}

		static float Wrap(float a) => a - 360 * MathF.Round(a / 360);

		public void DOPlayById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (a.id != id)
					continue;
				if (a.tween == null || !a.tween.alive)
					a.CreateTween();
				if (a.tween != null && !a.tween.complete)
					a.tween.playing = true;
			}
		}

		public void DORestartById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (a.id != id)
					continue;
				if (a.tween == null || !a.tween.alive)
					a.CreateTween();
				a.tween?.Restart();
			}
		}

		public void DOKill()
		{
			if (tween != null)
				tween.alive = false;
			tween = null;
		}
	}
}
