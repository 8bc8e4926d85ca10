/*
 * Holds three settings as statics backed by PlayerPrefs and runs the settings panel. Getters load
 * all three settings from PlayerPrefs on the first read. Setters update the cached value and save
 * it, and for throttle side and sound they broadcast a message so this panel can move its toggle
 * icons. Awake wires the buttons, and tapping the background closes the panel.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{
	private static bool _isLeftThrottle;
	private static bool _isSoundOn = true;
	private static HelpState _helpState;
	private static bool _isInit;
	public GameObject btSoundOn;
	public GameObject btLeftThrottle;
	public GameObject btResetHelp;
	public GameObject btSupport;
	public GameObject bg;
	public string SupportUrl;
	public GameObject btEmail;
	public string Email;
	
	public static bool isLeftThrottle
	{
		get 
		{ 
			EnsureInit();
			return _isLeftThrottle; 
		}
		set
		{
			_isLeftThrottle = value;
			PlayerPrefs.SetInt("__isLeftThrottle", value?1:0);
			NGUITools.Broadcast("OnLeftThrottleChanged");
		}
	}
	
	public static bool isSoundOn
	{
		get 
		{ 
			EnsureInit();
			return _isSoundOn; 
		}
		set
		{
			_isSoundOn = value;
			PlayerPrefs.SetInt("__isSoundOn", value?1:0);
			NGUITools.Broadcast("OnSoundOnChanged");
		}
	}
	
	public static HelpState helpState
	{
		get
		{
			EnsureInit();
			return _helpState;	
		}
		set
		{
			_helpState = value;
			PlayerPrefs.SetInt("__helpState", (int)value);
		}
	}
	
	static void EnsureInit()
	{
		if (!_isInit)
		{
			// Defaults when nothing is saved: throttle not on the left, sound on, help state 0.
			_isLeftThrottle = PlayerPrefs.GetInt("__isLeftThrottle", 0) != 0;
			_isSoundOn = PlayerPrefs.GetInt("__isSoundOn", 1) != 0;
			_helpState = (HelpState)PlayerPrefs.GetInt("__helpState", 0);
			_isInit = true;
		}
	}
	
	void Awake ()
	{
		UIEventListener.Get(bg).onClick += delegate(GameObject go) {
			Destroy(gameObject);
		};
		UIEventListener.Get(btSoundOn).onClick += delegate(GameObject go) {
			isSoundOn = !isSoundOn;
		};
		UIEventListener.Get(btLeftThrottle).onClick += delegate(GameObject go) {
			isLeftThrottle = !isLeftThrottle;
		};
		// helpState's setter doesn't broadcast, so the reset sends OnHelpStateReset itself before
		// closing.
		UIEventListener.Get(btResetHelp).onClick += delegate(GameObject go) {
			helpState = HelpState.None;
			NGUITools.Broadcast("OnHelpStateReset");
			Destroy(gameObject);
		};
		UIEventListener.Get(btSupport).onClick += delegate(GameObject go) {
			Application.OpenURL(SupportUrl);
		};
		UIEventListener.Get(btEmail).onClick += delegate(GameObject go) {
			Application.OpenURL("mailto:" + Email);
		};
	}
	
	/// <summary>
	/// Syncs both toggle icons with the stored values each time the panel is enabled.
	/// </summary>
	void OnEnable ()
	{
		PositionButton.SetState(btLeftThrottle, isLeftThrottle);
		PositionButton.SetState(btSoundOn, isSoundOn);
	}
	
	void OnLeftThrottleChanged ()
	{
		PositionButton.SetState(btLeftThrottle, isLeftThrottle);
	}
	
	void OnSoundOnChanged ()
	{
		PositionButton.SetState(btSoundOn, isSoundOn);
	}
}
