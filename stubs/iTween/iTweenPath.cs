// Stand-in for iTween's iTweenPath component, written for this project: a named list of nodes (a view writes them
// as "x,y,z;x,y,z") that registers itself by name when it is enabled; GetPath(name) returns a copy.
using System;
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour
{
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();
	static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();

	void OnEnable()
	{
		if (!string.IsNullOrEmpty(pathName))
			paths[pathName.ToLowerInvariant()] = this;
	}

	void OnDestroy()
	{
		if (paths.TryGetValue(pathName.ToLowerInvariant(), out iTweenPath p) && p == this)
			paths.Remove(pathName.ToLowerInvariant());
	}

	public static Vector3[] GetPath(string requestedName)
	{
		if (paths.TryGetValue(requestedName.ToLowerInvariant(), out iTweenPath p) && p != null)
			return p.nodes.ToArray();
		Debug.LogWarning("iTweenPath: no path named " + requestedName);
		return null;
	}
}
