/*
 * Each frame ties the image's UV scroll speed to motor speed and its z rotation to MotorLogic's
 * drag angle.
 */
using UnityEngine;

/// <summary>
/// 可交互界面背景上的旋转指示图片
/// </summary>
public class FingerBgLogic : MonoBehaviour {
	public UvAnimation uvAnimation;
	public float maxSpeed;
	public MotorLogic logic;

	private void Update (){
		uvAnimation.speed = MotorControl.speed * maxSpeed;
		Vector3 angle = transform.localEulerAngles;
		angle.z = logic.targetAngle;
		transform.localEulerAngles = angle;
	}
}
