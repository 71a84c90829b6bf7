// Stand-in for DOTween's path core, written for this project: a path through waypoints (straight segments, or
// Catmull-Rom curves sampled at the given resolution) walked at constant speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum PathType { Linear, CatmullRom }

	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path
	{
		readonly List<Vector3> points = new List<Vector3>();
		readonly List<float> lengths = new List<float>();
		float total;

		public Path(PathType type, Vector3[] waypoints, int resolution)
		{
			points.Add(waypoints[0]);
			for (int i = 1; i < waypoints.Length; i++)
			{
				if (type == PathType.Linear)
				{
					points.Add(waypoints[i]);
					continue;
				}
				Vector3 p0 = waypoints[Math.Max(i - 2, 0)], p1 = waypoints[i - 1], p2 = waypoints[i], p3 = waypoints[Math.Min(i + 1, waypoints.Length - 1)];
				for (int s = 1; s <= resolution; s++)
				{
					float t = (float)s / resolution, t2 = t * t, t3 = t2 * t;
					points.Add(0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t2 + (3 * p1 - p0 - 3 * p2 + p3) * t3));
				}
			}
			lengths.Add(0);
			for (int i = 1; i < points.Count; i++)
				lengths.Add(total += Vector3.Distance(points[i - 1], points[i]));
		}

		public Vector3 GetPoint(float perc)
		{
			if (total <= 0 || perc <= 0)
				return points[0];
			float d = Math.Min(perc, 1) * total;
			int i = 1;
			while (i < points.Count - 1 && lengths[i] < d)
				i++;
			float seg = lengths[i] - lengths[i - 1];
			return points[i - 1] + (points[i] - points[i - 1]) * (seg > 0 ? (d - lengths[i - 1]) / seg : 1);
		}
	}
}
