/*
 * On click, toggles DriveLogic.start and shows the stop sprite while started, or the run sprite
 * otherwise.
 */
using UnityEngine;

public class SpeedControl : MonoBehaviour
{
	public UISprite target;
	public string run;
	public string stop;
	
	void OnClick ()
	{
		DriveLogic.start = !DriveLogic.start;
		target.spriteName = DriveLogic.start?stop:run;
		target.MakePixelPerfect();
	}
}
