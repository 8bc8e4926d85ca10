// Stand-in for Vectrosity's DrawCurve example behaviour: it holds a curve made from its points,
// four a segment (anchor, control, anchor, control) in screen space, and makes it again when a
// point moves. Like that example, it lives outside the Vectrosity namespace.
using UnityEngine;
using Vectrosity;

public class DrawCurve : MonoBehaviour {
	public static DrawCurve use;
	public static Camera cam;
	public Vector3[] curvePoints;
	public int segments = 50;
	VectorLine line;

	void Awake (){
		use = this;
		cam = Camera.main;
		MakeLine();
	}

	void MakeLine (){
		int size = curvePoints.Length / 4;
		line = new VectorLine(name, new Vector3[size * (segments + 1)], null, 1f, LineType.Continuous);
		for(int i = 0; i < size; i++)
			line.MakeCurve(curvePoints[i * 4], curvePoints[i * 4 + 1], curvePoints[i * 4 + 2], curvePoints[i * 4 + 3], segments, i * (segments + 1));
	}

	public void UpdateLine (int objectNumber, Vector2 position, GameObject go){
		curvePoints[objectNumber] = position;
		MakeLine();
		System.Console.WriteLine("curve: " + name + " length " + line.GetLength().ToString("F1", System.Globalization.CultureInfo.InvariantCulture));
	}
}
