// Stand-in for DOTween Pro's DOTweenAnimation component, written for this project: the view gives the tween (type,
// end value, duration, ease, id); it is made on Start (playing when autoPlay, else paused) and played, restarted or
// killed by id from the scripts. Its tween carries the id, so DOTween.Kill(id) reaches it too.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum DOTweenAnimationType { None, LocalMove, PunchPosition }

	public class DOTweenAnimation : MonoBehaviour
	{
		public string id = "";
		public DOTweenAnimationType animationType;
		public float duration = 1;
		public Ease easeType = Ease.OutQuad;
		public bool autoPlay = true;
		public bool autoKill = true;
		public Vector3 endValueV3;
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
			switch (animationType)
			{
				case DOTweenAnimationType.LocalMove: tween = ShortcutExtensions.Vector(t, () => t.localPosition, v => t.localPosition = v, endValueV3, duration).SetEase(easeType); break;
				case DOTweenAnimationType.PunchPosition: tween = ShortcutExtensions.Punch(t, () => t.localPosition, v => t.localPosition = v, endValueV3, duration, 10, 1); break;
				default: return;
			}
			tween.id = id;
			tween.autoKill = autoKill;
			tween.playing = autoPlay;
		}

		public void DOPlayById(string id)
		{
			foreach (Tween t in TweensById(id))
				if (!t.complete)
					t.playing = true;
		}

		public void DORestartById(string id)
		{
			foreach (Tween t in TweensById(id))
				t.Restart();
		}

		// The tweens of this object's animations with that id, each made again if it was killed.
		IEnumerable<Tween> TweensById(string id)
		{
			foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>())
			{
				if (a.id != id)
					continue;
				if (a.tween == null || !a.tween.alive)
					a.CreateTween();
				if (a.tween != null)
					yield return a.tween;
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
