/*
 * Swings a meter needle toward an angle set by absolute motor speed, easing large gaps and adding
 * Perlin jitter that grows with speed.
 */
using UnityEngine;
using System;

/// <summary>
/// 仪表盘速度显示进度
/// </summary>
public class MeterElement : MonoBehaviour {
	private float z ;
	//活动的点
	public Transform point;
	//最大分度
	public float maxAnalge;
	//反弹度
	public float bounce;
	//频率
	public float freq;
	//丝滑度
	public float rotDamping = 1f;
	public float rotDelta = 1f;

	private void Awake (){
		//根据车的速度显示仪表盘读数
		z = Math.Abs(MotorControl.speed) * maxAnalge;
	}

	private void LateUpdate (){
		//绝对值转速
		float ar = Math.Abs(MotorControl.speed) * maxAnalge;
		// The target is negated; with maxAnalge 270 and speed 0.5, it is -135.
		ar = - Mathf.Repeat(ar,maxAnalge + 1f);
		var pz = z;
		// A gap smaller than rotDelta snaps at once; a larger one closes by a Lerp fraction scaled
		// by frame time.
		if(Mathf.Abs(ar - z) < rotDelta){
			z = ar;
		}else{
			z = Mathf.Lerp(z,ar,Time.deltaTime * rotDamping);
		}
		Vector3 rot = point.localEulerAngles;
		float val = Mathf.Abs(MotorControl.speed);
		rot.z = z + Mathf.PerlinNoise(0,Time.time * freq * val) * val * bounce;
		point.localEulerAngles = rot;
	}
}
