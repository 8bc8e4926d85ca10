/*
 * Loads a screen's help panel when that screen's flag is missing from Setting.helpState. Awake and
 * OnHelpStateReset both check the flag. The coroutine downloads the language-specific bundle,
 * parents the instance under PanelRoot, gives the bundle to HelpLogic for unloading and then sets
 * the flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 帮助页面加载
/// </summary>
public class HelpLoader : MonoBehaviour
{
	public HelpState StateOn;
	private GameObject helpPnl;

	private void OnHelpStateReset()
	{
		bool isComplete = ((Setting.helpState & StateOn) == StateOn);
		if (!isComplete)
		{
			// In the reset path, a panel that already exists blocks a second load.
			if (!helpPnl)
				LoadHelpPnl();
		}
	}

	private void Awake()
	{
		//帮助页面没看确定按钮未按就加载页面
		bool isComplete = ((Setting.helpState & StateOn) == StateOn);
		if (!isComplete)
			LoadHelpPnl();
	}
	/// <summary>
	/// 加载帮助页面
	/// </summary>
	private void LoadHelpPnl()
	{
		StartCoroutine(DoLoadHelpPnl());
	}

	private IEnumerator DoLoadHelpPnl()
	{
		//标识帮助界面
		string panelKey = StateOn + "_hlp" + (PanelManage.isChinese ? "_cn" : "_en") + ".unity3d";
		//加载帮助界面的资源
		WWW wwwHelp = new WWW(LoadingLogic.GetResourcePath(panelKey));
		yield return wwwHelp;
		if (wwwHelp.error != null)
		{
			Debug.LogError(wwwHelp.url + "\n" + wwwHelp.error);
			yield break;
		}
		//资源容器包
		var abHelp = wwwHelp.assetBundle;
		//帮助界面
		var assetHelp = abHelp.mainAsset as GameObject;
		//实例化面板
		helpPnl = Instantiate(assetHelp) as GameObject;
		HelpLogic lpHelp = helpPnl.GetComponent<HelpLogic>();
		//关联资源容器包
		lpHelp.ab = abHelp;
		//设置首页菜单为新面板的父节点
		GameObject uiroot = GameObject.Find("PanelRoot");
		helpPnl.transform.parent = uiroot.transform;
		//设置帮助界面位置
		helpPnl.transform.localPosition = assetHelp.transform.localPosition;
		helpPnl.transform.localScale = assetHelp.transform.localScale;
		//标记该页面完成
		Setting.helpState |= StateOn;
	}
}
