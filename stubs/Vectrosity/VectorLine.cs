// Stand-in for Vectrosity's VectorLine: a line through points, Bezier curves written into it,
// and distances measured along it.
using UnityEngine;

namespace Vectrosity {
	public enum LineType { Continuous }

	public class VectorLine {
		public string name;
		public Vector3[] points3;

		/// <summary>
		/// The material, width and line type are ignored here, unlike in Vectrosity.
		/// </summary>
		public VectorLine (string name, Vector3[] points, Material material, float width, LineType lineType){
			this.name = name;
			points3 = points;
		}

		public void MakeCurve (Vector3 anchor1, Vector3 control1, Vector3 anchor2, Vector3 control2, int segments, int index){
			for(int i = 0; i <= segments; i++){
				float t = (float)i / segments, u = 1 - t;
				points3[index + i] = u * u * u * anchor1 + 3 * u * u * t * control1 + 3 * u * t * t * control2 + t * t * t * anchor2;
			}
		}

		public float GetLength (){
			float length = 0;
			for(int i = 1; i < points3.Length; i++)
				length += Vector3.Distance(points3[i - 1], points3[i]);
			return length;
		}

		public Vector3 GetPoint3D (float distance){
			for(int i = 1; i < points3.Length; i++){
				float d = Vector3.Distance(points3[i - 1], points3[i]);
				if(distance <= d && d > 0)
					return points3[i - 1] + (points3[i] - points3[i - 1]) * (distance / d);
				distance -= d;
			}
			return points3.Length > 0 ? points3[points3.Length - 1] : Vector3.zero;
		}

		/// <summary>
		/// Only clears the reference, whereas Vectrosity also destroys the line's object.
		/// </summary>
		public static void Destroy (ref VectorLine line){
			line = null;
		}
	}
}
