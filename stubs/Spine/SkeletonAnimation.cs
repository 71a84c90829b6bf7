// Stand-in for spine-unity's SkeletonAnimation component, written for this project: the skeleton data is the view's
// AnimationData string ("idle=1.5;throw=2:confetti@0.8,land@1.9": name=duration in seconds, then :event@time,...);
// an animation it doesn't name lasts 1 s with no events. AnimationName/loop start a track-0 animation; Update
// advances the state by Time.deltaTime. It brings a MeshRenderer, as the real one does (scripts set its sorting).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Spine.Unity
{
	[RequireComponent(typeof(MeshRenderer))]
	public class SkeletonAnimation : MonoBehaviour
	{
		public string AnimationData = "";
		public string AnimationName = "";
		public bool loop;
		[NonSerialized] AnimationState animationState;

		public AnimationState state
		{
			get
			{
				if (animationState == null)
					Initialize();
				return animationState;
			}
		}

		void Initialize()
		{
			Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
			foreach (string item in (AnimationData ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] parts = item.Split(':', 2, StringSplitOptions.TrimEntries);
				string[] head = parts[0].Split('=', StringSplitOptions.TrimEntries);
				Animation a = new Animation(head[0], float.Parse(head[1], CultureInfo.InvariantCulture));
				if (parts.Length > 1)
				{
					foreach (string ev in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
					{
						string[] e = ev.Split('@', StringSplitOptions.TrimEntries);
						a.events.Add(new Event(float.Parse(e[1], CultureInfo.InvariantCulture), new EventData(e[0])));
					}
					a.events.Sort((x, y) => x.Time.CompareTo(y.Time));
				}
				animations[a.Name] = a;
			}
			animationState = new AnimationState(name => animations.TryGetValue(name, out Animation a) ? a : animations[name] = new Animation(name, 1));
			if (!string.IsNullOrEmpty(AnimationName))
				animationState.SetAnimation(0, AnimationName, loop);
		}

		void Awake()
		{
			_ = state;
		}

		void Update()
		{
			state.Update(Time.deltaTime);
		}
	}
}

// RabbitBottomGamePlay imports Spine.Unity.Examples and uses nothing from it: the namespace only has to exist.
namespace Spine.Unity.Examples
{
	static class ExamplesNamespace
	{
	}
}
