/*
 * Scrolls a mesh's UVs along U or V. The offset grows at speed per second, wraps within
 * repeatTime, and is always applied to the UVs read in Awake.
 */
using UnityEngine;

public class UvAnimation : MonoBehaviour {
	public enum UvAxies {
		U,
		V
	}
	MeshFilter meshf;
	public UvAxies axies;
	public float speed;
	Vector2[] orginUV;
	
	void Awake ()
	{
		meshf = GetComponent<MeshFilter>();
		orginUV = meshf.mesh.uv;
	}
	
	float ctime;
	public float repeatTime = 1;
	void Update () {
		Vector2[] uvs = (Vector2[])orginUV.Clone();
		ctime += Time.deltaTime*speed;
		// For example, with speed 0.5 and repeatTime 1, after 3 seconds the offset is 1.5, which
		// wraps to 0.5.
		ctime = Mathf.Repeat(ctime, repeatTime);
		for (int i =0; i < uvs.Length; i++)
		{
			Vector2 uv = uvs[i];
			if (axies == UvAxies.U) {
				uv.x += ctime;
			} else {
				uv.y += ctime;
			}
			uvs[i] = uv;
		}
		Mesh mesh = meshf.sharedMesh;
		mesh.uv = uvs;
		meshf.mesh = mesh;
	}
}
