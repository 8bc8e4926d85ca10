/*
 * Plays the main menu's enter and exit animations by tweening widget alpha, renderer colour and
 * button scale with HOTween. Each start method returns a coroutine that ends after one second. By
 * then every tween, including the delayed ones, has run its 0.5 seconds.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

/// <summary>
/// 选择语言界面至主页界面 动画背景
/// </summary>
public class MainPanelAni : PanelActivAnimation {
	public AudioClip panelSound;
	public Renderer[] bgsRenders;
	public UIWidget[] bgs;
	public Transform[] btGroup;

	private void Awake (){
		//初始化动画
		HOTween.Init();
	}

	public override Coroutine StartActiving (){
		//开始动画的协程
		return StartCoroutine(DoActiving());
	}

	private IEnumerator DoActiving (){
		//开启主界面面板动画
		foreach (UIWidget bg in bgs) {
			// A From tween jumps to the given value and animates back to the current one, so the
			// backgrounds fade in from alpha 0.
			HOTween.From(bg,.5f,new TweenParms().Prop("alpha",0).Ease(EaseType.EaseInBack));
		}
		foreach (Renderer bgr in bgsRenders) {
			//背景渲染颜色从透明渐显
			HOTween.From(bgr.material,.5f,new TweenParms().Prop("color",new PlugColor(Color.clear))
			                                 .Ease(EaseType.EaseInBack));
		}
		// The 0.5 second delay makes the buttons grow only after the backgrounds have finished
		// fading in.
		foreach (Transform item in btGroup) {
			//按钮组从极小缩放弹出
			HOTween.From(item,.5f,new TweenParms().Prop("localScale",new PlugVector3(new Vector3(0.0001f,0.0001f,0.0001f)))
			                          .Delay(.5f).Ease(EaseType.EaseOutBounce,2f,10f));
		}
		yield return new WaitForSeconds(1f);
	}
	/// <summary>
	/// from从0.0001-1 to 1-0.0001 立体变换为平滑动画
	/// </summary>
	public override Coroutine StartDeactiving (){
		//开始退出动画
		return StartCoroutine(DoDeactiving());
	}

	private IEnumerator DoDeactiving (){
		if(MotorControl.isSoundEnable && panelSound)
			//播放进入遥控面板的动画声音
			NGUITools.PlaySound(panelSound);
		foreach (Transform item in btGroup) {
			//按钮组缩放至极小
			HOTween.To(item,.5f,new TweenParms().Prop("localScale",new PlugVector3(new Vector3(0.0001f,0.0001f,0.0001f)))
			                        .Ease(EaseType.EaseOutBounce,2f,10f));
		}
		//开启退出主界面菜单遥控面板的动画
		foreach (UIWidget bg in bgs) {
			// Exit runs in the reverse order: the buttons shrink first, then the backgrounds fade
			// out after a 0.5 second delay.
			HOTween.To(bg,.5f,new TweenParms().Prop("alpha",0).Delay(.5f).Ease(EaseType.EaseOutBack));
		}
		foreach (Renderer bgr in bgsRenders) {
			HOTween.To(bgr.material,.5f,new TweenParms().Prop("color",new PlugColor(Color.clear)).
			                               Delay(.5f).Ease(EaseType.EaseOutBack));
		}
		yield return new WaitForSeconds(1f);
	}
}
