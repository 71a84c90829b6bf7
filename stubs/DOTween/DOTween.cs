// Stand-in for DOTween's static DOTween class and its update component, written for this project: every live tween
// sits in one list that a hidden "[DOTween]" object (DontDestroyOnLoad) advances by Time.deltaTime in its Update.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent runner;

		internal static Tweener To(object target, float duration, Action startup, Action<float> apply)
		{
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			Tweener t = new Tweener { target = target, duration = duration, startup = startup, apply = apply };
			tweens.Add(t);
			return t;
		}

		internal static void Update(float dt)
		{
			// A tween whose target was destroyed dies. Safe mode, as DOTween's default: a tween whose target or callback
			// throws is killed, reported once.
			foreach (Tween t in tweens.ToArray())
				if (t.target is UnityEngine.Object o && o == null)
					t.alive = false;
				else if (t.alive && t.playing)
					try { t.Tick(dt); } catch (Exception e) { t.alive = false; Debug.LogException(e); }
			tweens.RemoveAll(t => !t.alive);
		}

		public static int Kill(object targetOrId)
		{
			int n = 0;
			foreach (Tween t in tweens)
			{
				if (t.alive && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
				{
					t.alive = false;
					n++;
				}
			}
			tweens.RemoveAll(t => !t.alive);
			return n;
		}

		public static void Clear(bool destroy = false)
		{
			foreach (Tween t in tweens)
				t.alive = false;
			tweens.Clear();
		}
	}
}

namespace DG.Tweening.Core
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Update(Time.deltaTime);
		}
	}
}
