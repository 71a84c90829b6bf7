using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(fileName = "ShapeData", menuName = "ShapeData", order = 2)]
public class ShapeDataScripatable : ScriptableObject
{
	public List<TraceShapeData> TraceShapeData;

}

[System.Serializable]
public class TraceShapeData //We need unique serielizable class or struct for editor to display data
{
	public string ShapeName;
	public int ShapeId;
	public int LineCount;
	public int ObjImageCount;
}
