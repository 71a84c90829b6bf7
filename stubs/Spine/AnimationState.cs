// Stand-in for Spine's runtime animation state (Spine.AnimationState, TrackEntry, Animation, Event, EventData), written
// for this project: tracks play named animations whose durations and event times come from the skeleton's data,
// raising Start, Event and Complete (once per loop, with the loop count) as time passes.
using System;
using System.Collections.Generic;

namespace Spine
{
	public delegate void StartEndDelegate(AnimationState state, int trackIndex);

	public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

	public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

	public class EventData
	{
		public readonly string name;

		public EventData(string name)
		{
			this.name = name;
		}
	}

	public class Event
	{
		public EventData Data { get; }
		public float Time { get; }

		public Event(float time, EventData data)
		{
			Time = time;
			Data = data;
		}
	}

	public class Animation
	{
		public string Name { get; }
		public float Duration { get; }
		internal readonly List<Event> events = new List<Event>();

		public Animation(string name, float duration)
		{
			Name = name;
			Duration = duration;
		}
	}

	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public bool Loop { get; internal set; }
		internal float time, delay;
		internal bool fresh = true;
		internal TrackEntry next;
	}

	public class AnimationState
	{
		readonly Func<string, Animation> find;
		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		public float TimeScale { get; set; } = 1;
		public event StartEndDelegate Start;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		/// <summary>
		/// The constructor takes a lookup from names to animations, where Spine's takes an
		/// AnimationStateData.
		/// </summary>
		public AnimationState(Func<string, Animation> find)
		{
			this.find = find;
		}

		public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			// An unknown name is handed to find, which in SkeletonAnimation makes a 1 s animation
			// with no events; Spine's SetAnimation throws ArgumentException for such a name.
			TrackEntry entry = new TrackEntry { Animation = find(animationName), Loop = loop };
			SetCurrent(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null)
				return SetAnimation(trackIndex, animationName, loop);
			while (last.next != null)
				last = last.next;
			TrackEntry entry = new TrackEntry { Animation = find(animationName), Loop = loop, delay = delay <= 0 ? last.Animation.Duration + delay : delay };
			last.next = entry;
			return entry;
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
				ClearTrack(i);
		}

		/// <summary>
		/// Clearing only empties the slot and raises nothing, while Spine raises End for the
		/// cleared entry.
		/// </summary>
		public void ClearTrack(int trackIndex)
		{
			if (GetCurrent(trackIndex) != null)
				tracks[trackIndex] = null;
		}

		void SetCurrent(int trackIndex, TrackEntry entry)
		{
			while (tracks.Count <= trackIndex)
				tracks.Add(null);
			tracks[trackIndex] = entry;
			Start?.Invoke(this, trackIndex);
		}

		public void Update(float delta)
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry cur = tracks[i];
				if (cur != null)
					UpdateTrack(i, cur, delta * TimeScale);
			}
		}

		void UpdateTrack(int i, TrackEntry cur, float delta)
		{
			const float eps = 1e-4f;
			float dur = Math.Max(cur.Animation.Duration, 1e-3f), from = cur.fresh ? -1 : cur.time + eps;
			cur.fresh = false;
			cur.time += delta;
			float now = cur.time + eps, to = cur.Loop ? now : Math.Min(now, dur);
			for (int k = Math.Max(0, (int)(from / dur)); ; k++)
			{
				foreach (Event e in cur.Animation.events)
				{
					float at = k * dur + e.Time;
					if (at > from && at <= to)
					{
						Event?.Invoke(this, i, e);
						if (tracks[i] != cur)
							return;
					}
				}
				float end = (k + 1) * dur;
				if (end > from && end <= now && (cur.Loop || k == 0))
				{
					Complete?.Invoke(this, i, k + 1);
					if (tracks[i] != cur)
						return;
				}
				if (!cur.Loop || end >= to)
					break;
			}
			TrackEntry next = cur.next;
			if (next != null && now >= next.delay)
			{
				next.time = Math.Max(0, cur.time - next.delay);
				SetCurrent(i, next);
			}
		}

		public override string ToString()
		{
			List<string> names = new List<string>();
			foreach (TrackEntry t in tracks)
				if (t != null)
					names.Add(t.Animation.Name);
			return names.Count == 0 ? "<none>" : string.Join(", ", names);
		}
	}
}
