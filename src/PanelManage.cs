/*
 * Loads panels from asset bundles one at a time and keeps one main panel on screen. ShowPanel sets
 * a static busy flag and starts DoShowPanel. DoShowPanel resolves the bundle name, downloads it,
 * plays the old panel's exit animation and destroys it, then instantiates the new panel under
 * PanelRoot and waits for its enter animation before clearing the flag. Panels listed in skipArray
 * sit on top without replacing the main panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class PanelManage : MonoBehaviour
{
	private static PanelManage _it;
	public static GameObject activedPanel;
	private static string[] skipArray;
	private class refObject<T>
	{
		public T Target;
		public bool isFinish;
	}
	
	private struct AssetBundleTrack
	{
		public AssetBundle ab;
		public float TimeLost;
	}
	
	private static bool _isActiving;
	public static bool isActiving
	{
		get { return _isActiving; }
	}
	
	public static bool isChinese
	{
		get { return Application.systemLanguage == SystemLanguage.Chinese; }
	}
	
	[ContextMenu("show warning")]
	void TestWarning ()
	{
		ShowPanel("warning");
	}
	
	[ContextMenu("show bettery")]
	void TestBettery ()
	{
		ShowPanel("bettery");
	}
	
	/// <summary>
	/// A request made while a switch is running is dropped with a warning, not queued, so callers
	/// such as TestLoading poll isActiving first.
	/// </summary>
	public static void ShowPanel (string pname)
	{
		if (!_it)
		{
			_it = GameObject.Find("PanelRoot").GetComponent<PanelManage>();
		}
		if (!_isActiving)
		{
			_isActiving = true;
			_it.StartCoroutine(_it.DoShowPanel(pname));
		} else {
			Debug.LogWarning("panle with name: "+pname+" , already go alive!");
		}
	}
	
	public static bool IsAlive (string keyname)
	{
		UnityEngine.Object [] objects = FindSceneObjectsOfType (typeof (LoadablePanel));
		foreach (LoadablePanel item in objects) {
			if (item.keyname == keyname)
			{
				return true;
			}
		}
		return false;
	}
	
	IEnumerator DoShowPanel(string pname)
	{
		string toT = pname;
		if (toT.Equals("joystickMode"))
		{
			// The joystick panel's suffix is the side opposite the throttle: a left throttle loads
			// joystickMode_R.
			string suffix = Setting.isLeftThrottle?"R":"L";
			toT = "joystickMode_"+suffix;
		}
		
		if (skipArray == null)
		{
			skipArray = new string[]{"settingMode", "warning", "bettery"};
		}
		// Outside Chinese, overlay panels get an "En" suffix, so "warning" becomes "warningEn".
		bool isExtPnl = Array.IndexOf(skipArray, toT) != -1;
		if (isExtPnl && !isChinese)
		{
			toT += "En";
		}
		WWW www = new WWW(LoadingLogic.GetResourcePath(toT + ".unity3d"));
		yield return www;
		if (www.error != null) {
			Debug.LogError(www.url + "\n" + www.error);
			_isActiving = false;
			yield break;
		}
		AssetBundle ab = www.assetBundle;
		GameObject asset = ab.Load(toT, typeof (GameObject)) as GameObject;
		if (!isExtPnl && activedPanel)
		{
			GameObject old = activedPanel;
			PanelActivAnimation paa = old.GetComponent <PanelActivAnimation>();
			if (paa) {
				// Disabling the colliders stops the outgoing panel from taking input while its
				// exit animation runs.
				Collider[] colliders = old.GetComponentsInChildren <Collider>();
				foreach (Collider item in colliders) {
					item.enabled = false;
				}
				yield return paa.StartDeactiving();
			}
			Destroy(old);
			Resources.UnloadUnusedAssets();
		}
		GameObject panel = Instantiate(asset) as GameObject;

		LoadablePanel lp = panel.AddComponent <LoadablePanel>();
		// keyname keeps the requested name, so IsAlive matches "joystickMode" rather than the
		// suffixed name.
		lp.keyname = pname;
		lp.realname = toT;
		lp.ab = ab;
		
		GameObject uiroot = GameObject.Find("PanelRoot");
		panel.transform.parent = uiroot.transform;
		panel.transform.localPosition = asset.transform.localPosition;
		panel.transform.localScale = asset.transform.localScale;
		
		if (!isExtPnl)
		{
			activedPanel = panel;
		}
		PanelActivAnimation daa = panel.GetComponent<PanelActivAnimation>();
		if (daa) {
			yield return daa.StartActiving();
		}
		_isActiving = false;
	}
}
