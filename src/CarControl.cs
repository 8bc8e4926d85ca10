/*
 * Drives the sprite animation's frame rate from the magnitude of MotorControl.speed.
 */
using UnityEngine;

[RequireComponent(typeof(UISpriteAnimation))]
public class CarControl : MonoBehaviour
{
	UISpriteAnimation ani;
	public float speed;
	void Awake ()
	{
		ani = GetComponent<UISpriteAnimation>();
	}
	
	void LateUpdate ()
	{
		float sp = Mathf.Abs( MotorControl.speed );
		// Below 0.05 the animation stops. Example: speed 10 and motor speed -0.5 give 5 fps.
		float fps = sp < 0.05f ? 0: speed * sp;
		ani.framesPerSecond = Mathf.FloorToInt(fps);
	}
}
