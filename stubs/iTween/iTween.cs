// Stand-in for iTween, written for this project: Hash builds the argument table and ScaleTo adds an iTween component
// to the target that scales it (keys x, y, z, time; easeInSine, the one easeType the scripts pass) on the stand-in
// clock, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInSine }

	[NonSerialized] Hashtable args;
	[NonSerialized] Vector3 from, to;
	[NonSerialized] float time, elapsed;
	[NonSerialized] bool begun;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t.args = args;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
	}

	void Update()
	{
		if (!begun)
		{
			begun = true;
			from = to = transform.localScale;
			if (args.ContainsKey("x"))
				to.x = Convert.ToSingle(args["x"]);
			if (args.ContainsKey("y"))
				to.y = Convert.ToSingle(args["y"]);
			if (args.ContainsKey("z"))
				to.z = Convert.ToSingle(args["z"]);
		}
		elapsed += Time.deltaTime;
		float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		float e = 1 - MathF.Cos(t * MathF.PI / 2);
		transform.localScale = from + (to - from) * e;
		if (t >= 1)
			Destroy(this);
	}
}
