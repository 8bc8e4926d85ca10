/*
 * Draws scene-view lines from the origin to two objects (blue, white) and to their OrthoNormalize
 * results. Red is the first normalized, and green is the second made perpendicular and normalized.
 */
using UnityEngine;

public class TestClass : MonoBehaviour {

	public Transform obj1;
	public Transform obj2;
	
	void OnDrawGizmos ()
	{
		Vector3 p1 = obj1.position;
		Vector3 p2 = obj2.position;
		Vector3 p01 = p1;
		Vector3 p02 = p2;
		Vector3.OrthoNormalize(ref p1, ref p2);
		Debug.DrawLine(Vector3.zero, p01, Color.blue);
		Debug.DrawLine(Vector3.zero, p02, Color.white);
		Debug.DrawLine(Vector3.zero, p1, Color.red);
		Debug.DrawLine(Vector3.zero, p2, Color.green);
	}
}
