/*
 * Keeps the screen from sleeping, flips the screen between the two landscape orientations when the
 * accelerometer shows a certain tilt, and opens the "bettery" panel once when a reported level
 * falls below 20.
 */
using UnityEngine;
using System.Collections;

public class DoNotDestroy : MonoBehaviour
{
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	Vector3 g;
	float thetaX;
	float thetaY;
	float phiX;
	
	IEnumerator Start ()
	{
		while (true)
		{
			Vector3 acc = Input.acceleration.normalized;
			float tmp = acc.x;
			acc.x = -acc.y;
			acc.y = tmp;
			g = new Vector3(acc.x, acc.y, -acc.z);
			Vector3 gForwardX = new Vector3(g.x, 0, g.z);
			thetaX = Vector3.Angle(gForwardX, Vector3.forward);
			thetaY = Vector3.Angle(g, Vector3.up);
			
			phiX = Vector3.Dot(g, Vector3.left);
			
			// This flips only when g.x is negative, g is within 5 degrees of perpendicular to up,
			// and its x-z part is more than 45 degrees from forward. The one-second wait keeps the
			// same tilt from flipping the screen straight back.
			if (phiX > 0 && Mathf.Abs(90-thetaY) < 5 && thetaX > 45)
			{
				if (Screen.orientation == ScreenOrientation.LandscapeRight)
				{
					Screen.orientation = ScreenOrientation.LandscapeLeft;
				} else if (Screen.orientation == ScreenOrientation.LandscapeLeft) {
					Screen.orientation = ScreenOrientation.LandscapeRight;
				}
				yield return new WaitForSeconds(1);
			}
			yield return null;
		}
	}
	
	void Update ()
	{
		// 20 is the low-battery level.
		if (PanelManage.activedPanel && !PanelManage.isActiving && bettery < 20 && !betteryHit)
		{
			betteryHit = true;
			PanelManage.ShowPanel("bettery");
		}
	}
	
	private static bool betteryHit;
	/// <summary>
	/// It starts at 300, so no warning shows before a level arrives. OnBettery leaves it unchanged
	/// when the third '#' field is missing or can't be parsed.
	/// </summary>
	float bettery = 300;
	
	
	public void OnBettery (string msg)
	{
		
		try
		{
			bettery = float.Parse(msg.Split('#')[2], System.Globalization.CultureInfo.InvariantCulture);
		}
		catch 
		{
			
		}
	}
}
