// Stand-in for DOTween's path core, written for this project: a path through waypoints in straight segments, walked
// at constant speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum PathType { Linear }

	public enum PathMode { Full3D }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path
	{
		readonly List<Vector3> points = new List<Vector3>();
		readonly List<float> lengths = new List<float>();
		float total;

		public Path(Vector3[] waypoints)
		{
			points.AddRange(waypoints);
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
