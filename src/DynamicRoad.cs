/*
 * Each frame sets the UV animation speed to MotorControl.speed scaled by maxSpeed.
 */
using UnityEngine;

[RequireComponent(typeof(UvAnimation))]
public class DynamicRoad : MonoBehaviour
{
	public float maxSpeed;
	private UvAnimation uvAnimation;
	private void Awake()
	{
		uvAnimation = this.GetComponent<UvAnimation>();
	}
	
	private void Update()
	{
		uvAnimation.speed = MotorControl.speed * maxSpeed;
	}
}
