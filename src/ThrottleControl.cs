/*
 * A throttle slider centered on 0.5 that feeds MotorControl.speed. It springs back to neutral at
 * resetSpeed per second unless it is held or a replay is running.
 */
using UnityEngine;

public class ThrottleControl : MonoBehaviour {
	
	public RecordPanel recordPanel;
	private UISlider slider;
	public float resetSpeed;
	public float zeroGap = 0.1f;
	
	void Awake ()
	{
		slider = GetComponent<UISlider>();
		slider.sliderValue = 0.5f;
	}
	
	private bool _manualSpeed;
	public float throttleValue
	{
		get
		{
			return slider.sliderValue;
		}
		set
		{
			// Values written by replay are ignored while a finger holds the slider.
			if (!_manualSpeed) {
				slider.sliderValue = value;
			}
		}
	}
	
	void OnPress (bool pressed)
	{
		_manualSpeed = pressed;
	}
	
	void LateUpdate ()
	{
		if (!recordPanel.IsPlaying && !_manualSpeed)
		{
			slider.sliderValue = Mathf.MoveTowards(slider.sliderValue, 0.5f, Time.deltaTime*resetSpeed);
		}
		float speedValue = (slider.sliderValue - 0.5f);
		// Maps the slider's 0..1 range to a speed of -1..1, so 0.25 gives -0.5.
		MotorControl.speed = Mathf.Sign(speedValue)*Mathf.Abs(speedValue)/0.5f;
	}
}
