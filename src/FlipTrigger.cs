/*
 * Each trigger entry alternates the car direction, Right first, then Left.
 */
using UnityEngine;

public class FlipTrigger : MonoBehaviour{
	bool state = false;
	void OnTriggerEnter(Collider collider){
		MotorControl.carDir = state?CarDir.Left:CarDir.Right;
		state = !state;
	}
}
