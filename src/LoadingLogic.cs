/*
 * Runs the startup sequence on a loading object that survives scene loads. It loads the main and
 * shared bundles and waits for the loading animation's finish message. It then plays the engine
 * sound, additively loads the main scene, waits for panel animations to end, shows the home panel
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 加载小车，地图
/// </summary>
public class LoadingLogic : MonoBehaviour {

	public AudioClip motorSound;
	private bool _aniFinish;

	private void Awake (){
		//载入页为最先加载的页面，设置屏保时间不自动亮屏
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		//存在于加载到下个页面时的固定页面
		DontDestroyOnLoad(this);
	}
	
	private IEnumerator Start () {
		Holoville.HOTween.HOTween.Init();
		//本地资源的存取路径
		WWW www = new WWW(GetResourcePath("main.unity3d"));
		//本地资源的读取
		yield return www;
		if(www.error != null){
			Debug.LogError(www.url + "\n" + www.error);
			yield break;
		}
		//内存中资源的存储
		var ab = www.assetBundle;
		//预先加载本地共享资源包
		WWW www2 = new WWW(GetResourcePath("share.unity3d"));
		yield return www2;
		//预先加载失败
		if(www2.error != null){
			Debug.LogError(www2.url + "\n" + www2.error);
			yield break;
		}
		//共享资源
		var ab2 = www2.assetBundle;
		// OnAnimationFinish sets this flag; until then the coroutine yields once per frame.
		while(!_aniFinish)
			yield return null;
		//播放块时引擎声音
		if(Setting.isSoundOn && (Application.platform != RuntimePlatform.IPhonePlayer || !CarApi.isPaired)){
			GameObject.Find("core").audio.PlayOneShot(motorSound);
		}
		//异步加载马达场景
		yield return Application.LoadLevelAdditiveAsync("main");
		//等待1S
		yield return new WaitForSeconds(1f);
		//等待所有面板激活状态结束
		while(PanelManage.isActiving)
			yield return 1;
		//显示首页
		PanelManage.ShowPanel("home");
		yield return new WaitForSeconds(0.5f);
		// Half a second after the home panel is shown, the loader removes itself.
		Destroy (gameObject);
	}

	//载入页动画完成后
	private void OnAnimationFinish (){
		_aniFinish = true;
	}
	/// <summary>
	/// 资源路径
	/// </summary>
	public static string GetResourcePath(string resname){
		if(Application.platform != RuntimePlatform.Android){
			// Use absolute path, and URL style.
			return "file://" + System.IO.Path.Combine(Application.streamingAssetsPath , resname);
		}else
			return System.IO.Path.Combine(Application.streamingAssetsPath , resname);
	}
}
