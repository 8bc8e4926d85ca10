/*
 * Each frame picks the speed button sprite for high, normal or disabled from AutoLogic's static
 * state; a click toggles high speed only while started.
 */
using UnityEngine;

public class AutoSpeedBt : MonoBehaviour
{
	public string normSpeedName;
	public string highSpeedName;
	public string disableSpeedName;
	private UISprite sprite;
	private void Awake()
	{
		sprite = gameObject.GetComponent<UISprite>();
	}
	private void Update()
	{
		if(AutoLogic.isStart)
		{
			if(AutoLogic.isHighSpeed)
			{
				sprite.spriteName = highSpeedName;
			}
			else
			{
				sprite.spriteName = normSpeedName;
			}
		}
		else
		{
			sprite.spriteName = disableSpeedName;
		}
	}
	
	private void OnClick()
	{
		if(AutoLogic.isStart)
		{
			AutoLogic.isHighSpeed = !AutoLogic.isHighSpeed;
		}
	}
}
