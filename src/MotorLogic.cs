/*
 * Turns touches on a control pad into motor speed and a steering angle. OnPress records whether
 * the press lands above or below the pad's centre. OnDrag sets speed from the distance to the
 * centre and targetAngle from the direction. LateUpdate eases both back to zero once released and
 * maps the angle to a car direction.
 */
using UnityEngine;

/// <summary>
/// 控制小车
/// </summary>
public class MotorLogic : MonoBehaviour {
	public float maxArea;
	[System.NonSerialized]
	public float targetAngle;
	private float _direct;
	private bool _manule;
	public float resetSpeed;
	public float resetAngleSpeed = 1f;

	/// <summary>
	/// 是否按下指示按钮
	/// </summary>
	private void OnPress (bool isDown){
		//UICamera.lastHit.point 相机的方向
		//点击在指示按钮的前还是后
		_direct = Mathf.Sign(Vector3.Dot(new Vector3(0,1,0),transform.InverseTransformPoint(UICamera.lastHit.point)));
		_manule = isDown;
	}
	
	private void OnDrag (Vector2 move){
		Vector3 worldPos = UICamera.lastHit.point;	
		//UI世界空间坐标 
		worldPos = transform.InverseTransformPoint(worldPos);
		// With z dropped, the distance is measured in the pad's plane; half of maxArea from the
		// centre, above it, gives speed 0.5, and the setter clamps speed to -1..1.
		worldPos.z = 0;
		//指示按钮到中心点的距离
		float length = Vector3.Distance(worldPos,Vector3.zero);
		//小车的转速为相对力度的比列
		MotorControl.speed = _direct * length / maxArea;
		//当前手指的位置角度值
		float angle = Vector3.Angle(new Vector3(0,1,0),worldPos);
		//在包含滑动的面板中左右的滑动值
		float angy = Vector3.Dot(new Vector3(1,0,0),worldPos);
		//按到指示条的上下按钮的底面方向位置
		if(_direct < 0){
			angle = 180 - angle;
		}else //上下方向左右翻转
			angy = -angy;
		// Below the centre the angle is mirrored to 180 minus itself, so pulling straight down
		// gives 0, the same as pushing straight up.
		targetAngle = Mathf.Sign(angy) * angle;
	}

	private void LateUpdate (){
		if(!_manule){
			targetAngle = Mathf.LerpAngle(targetAngle,0,Time.deltaTime * resetAngleSpeed);
			MotorControl.speed = Mathf.MoveTowards(MotorControl.speed,0f,Time.deltaTime * resetSpeed);
		}
		//按向左方向
		if(targetAngle < -15){
			//车身方向向左
			MotorControl.carDir = CarDir.Right;
		}
		//拨向右方向
		else if(targetAngle > 15){
			//车身方向向右
			MotorControl.carDir = CarDir.Left;
		}
		//没有触碰符合按键条件 车身方向停止
		else{
			MotorControl.carDir = CarDir.Stop;
		}
	}
}
