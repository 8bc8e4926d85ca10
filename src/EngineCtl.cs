/*
 * Starts MotorControl's engine while this component is enabled, ends it when disabled.
 */
using UnityEngine;

public class EngineCtl : MonoBehaviour
{
	void OnEnable(){
		MotorControl.StartEngine();
	}
    void OnDisable(){
		MotorControl.EndEngine();
	}
}
