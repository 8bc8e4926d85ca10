using UnityEngine;

public class DirectionTrigger : MonoBehaviour{
	public CarDir dir;
	public int times = -1;
	void OnTriggerEnter(Collider collider){
		// -1 sets the direction on every entry. Otherwise the count must be above zero, and each
		// entry that sets it decrements it.
		if(times==-1 || times>0 && times-->0)
		MotorControl.carDir = dir;
	}
}
