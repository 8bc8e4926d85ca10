/*
 * Bootstraps the app. It survives scene loads, downloads the main and share asset bundles, loads
 * the "main" scene additively, waits for any panel switch, then shows the joystick panel. A
 * validity flag taken from PlayerPrefs and the clock can block the app by disabling all cameras
 * every second and covering the screen. The last line of Awake sets the flag to true whatever the
 * check found.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;
using System;

public class TestLoading : MonoBehaviour
{
	bool valid;
		
	string[] _selTxt;
	int _sel;
	void Awake ()
	{
		DontDestroyOnLoad(this);
		valid = PlayerPrefs.GetInt("__key_20130920", 0) == 0;
		if (valid && DateTime.Now > new DateTime(2013, 09, 20))
		{
			valid = false;
			PlayerPrefs.SetInt("__key_20130920", 1);
		}
		valid = true;//debug
	}
	
	IEnumerator Start ()
	{
		StartCoroutine(LoadingPanel());
		while (!valid)
		{
			UnityEngine.Object[] cams = FindObjectsOfType(typeof(Camera));
			foreach (Camera cam in cams) {
				cam.enabled = false;
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	void OnGUI ()
	{
		if (! valid)
		{
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "This vesion is expired.");
		}
	}
	
	IEnumerator LoadingPanel ()
	{
		HOTween.Init();
		WWW www = new WWW(LoadingLogic.GetResourcePath("main.unity3d"));
		yield return www;
		if (www.error != null) {
			Debug.LogError(www.url + "\n" + www.error);
			yield break;
		}
		AssetBundle ab = www.assetBundle;
		
		WWW www2 = new WWW(LoadingLogic.GetResourcePath("share.unity3d"));
		yield return www2;
		if (www2.error != null) {
			Debug.LogError(www2.url + "\n" + www2.error);
			yield break;
		}
		AssetBundle ab2 = www2.assetBundle;
		
		yield return Application.LoadLevelAdditiveAsync("main");
		
		while (PanelManage.isActiving)
		{
			// Yields one frame per check until PanelManage is idle, since ShowPanel drops requests
			// made during a switch.
			yield return 1;
		}
		PanelManage.ShowPanel("joystickMode");
	}
}
