/*
 * Turns this object about z to follow MotorControl.wheel times maxAngle, snapping when within
 * rotDelta degrees and easing otherwise. It adds a Perlin wobble scaled by bounce, whose rate
 * grows with speed.
 */
using UnityEngine;

public class TraceWheelElement : MonoBehaviour
{
	public float maxAngle;
	private float z;
	public float bounce;
	public float freq;
	public float rotDamping = 1;
	public float rotDelta = 1;
	
	void Awake ()
	{
		z = MotorControl.wheel*maxAngle;
	}
	
	void LateUpdate ()
	{
		float godZ = MotorControl.wheel*maxAngle;
		if (Mathf.Abs(z - godZ) < rotDelta)
		{
			z = godZ;
		} else {
			z = Mathf.LerpAngle(z, godZ, Time.deltaTime*rotDamping);
		}
		Vector3 angle = transform.localEulerAngles;
		float speedInf = Mathf.Abs(MotorControl.speed);
		angle.z = z + Mathf.PerlinNoise(0, Time.time*freq*speedInf)*z*bounce;
		transform.localEulerAngles = angle;
	}
}
