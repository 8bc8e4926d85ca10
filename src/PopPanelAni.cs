/*
 * Drops its target into place from a local y of 640 with a bounce on entry and slides it back up
 * to 640 on exit; each returned coroutine ends when its tween completes.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using Holoville.HOTween.Plugins.Core;

/// <summary>
/// 主页上方公司logo动画
/// </summary>
public class PopPanelAni : PanelActivAnimation {
	public Transform target;

	private void Awake(){
		HOTween.Init();
		// When no target is assigned, the component moves its own transform.
		if(!target)
			target = transform;
		Debug.Log(target);
	}

	public override Coroutine StartActiving (){
		Vector3 pos = target.localPosition;
		pos.y = 640;
		return StartCoroutine(HOTween.From(target,1.5f,new TweenParms().Prop("localPosition",new PlugVector3(pos)).
		                              Ease(EaseType.EaseOutBounce,0.1f,100f)).WaitForCompletion());
	}
	public override Coroutine StartDeactiving (){
		Vector3 pos = target.localPosition;
		pos.y = 640;
		return StartCoroutine(HOTween.To(target,1f,new TweenParms().Prop("localPosition",new PlugVector3(pos)).
		                                 Ease(EaseType.EaseOutBack)).WaitForCompletion());
	}
}
