/*
 * Calls MotorControl.Beep when the widget is pressed down, not on release.
 */
using UnityEngine;

public class BeepControl : MonoBehaviour {
	void OnPress(bool isDown){
		if(isDown){
			MotorControl.Beep();
		}
	}

}
