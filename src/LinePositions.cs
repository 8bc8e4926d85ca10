/*
 * Builds a Vectrosity line from groups of four points, each group drawn as one 51-point curve, and
 * maps a distance along the line to a local position.
 */
using UnityEngine;
using Vectrosity;

/// <summary>
/// 根据当前位置和速度获得曲线当前位置
/// </summary>
public class LinePositions : MonoBehaviour {
	[SerializeField] private Transform[] pos;
	[SerializeField] private Transform root;
	private VectorLine line;
	public Vector2[] points;
	[SerializeField] private bool loop = true;

	private void Start (){
		Vector3[] lineVs = new Vector3[points.Length];
		for (int i = 0; i < lineVs.Length; i++) {
			lineVs[i] = new Vector3(points[i].x,points[i].y,0);
		}
		// Points left over past a multiple of four are dropped, so 9 points give 2 curves and 102
		// line points.
		int size = points.Length / 4;
		line = new VectorLine(name , new Vector3[size * 51] ,null,1f,LineType.Continuous);
		for (int i = 0; i < size; i++) {
			line.MakeCurve(lineVs[i*4+0],lineVs[i*4+1],lineVs[i*4+2],lineVs[i*4+3],50,i*51);
		}
	}

	/// <summary>
	/// 根据当前曲线长度获得曲线上的当前点
	/// </summary>
	/// <param name="length">曲线长度</param>
	/// <returns>曲线上该点的Vector3</returns>
	public Vector3 GetPos(float length){
		// The distance wraps, so going past the end starts over from the beginning.
		length  %= line.GetLength();
		return Vector3.Scale(line.GetPoint3D(length),transform.localScale) + transform.localPosition;
	}

	public void Clear (){
		if(line != null)
			VectorLine.Destroy(ref line);
	}
}
