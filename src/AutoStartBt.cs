/*
 * Shows the stop sprite while AutoLogic is started and the play sprite otherwise; a click toggles
 * AutoLogic.isStart.
 */
using UnityEngine;

public class AutoStartBt : MonoBehaviour
{
	public string stopName;
	public string playName;
	private UISprite sprite;
	private void Awake()
	{
		sprite = gameObject.GetComponent<UISprite>();
	}
	private void Update()
	{
		if(AutoLogic.isStart)
		{
			sprite.spriteName = stopName;
		}
		else
		{
			sprite.spriteName = playName;
		}
	}
	
	private void OnClick()
	{
		AutoLogic.isStart = !AutoLogic.isStart;
	}
}
