/*
 * Scrolls a textured track and moves ten looping tree tweens in step with the motor. Awake builds
 * five left and five right tweens through MathTransform. Each tween lasts 10 seconds, is paused by
 * a zero timeScale and is staggered with GoTo, so the trees are spread along their paths. Update
 * then drives them by hand: each frame it moves every tween's position by the motor speed and
 * shifts the texture's UV x by wheel times absolute speed.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 驾驶界面进度条包含树木线的背景滚动动画
/// </summary>
public class GravityBgAnimation : MonoBehaviour {
	public float speed;
	public float treeSpeed;

	//纹路纹理s
	private UITexture texture;
	//旋转树线左侧启点
	public Transform leftStart;
	//旋转树线左侧终点
	public Transform leftEnd;
	//旋转树线左侧预制构体
	public GameObject leftTreePrefab;
	//旋转树线右侧启点
	public Transform rightStart;
	//旋转树线右侧终点
	public Transform rightEnd;
	//旋转树线右侧预制构体
	public GameObject rightTreePrefab;
	public MainPanelAni aniHodler;
	public AnimationCurve curve;

	private Tweener[] treeTweeners;
	public Tweener tw ;
	//快速创建线性运动器
	//@param 旋转树
	//@param 线性运动启点
	//@param 线性运动终点
	Tweener MathTransform(GameObject prefab,Transform startNode,Transform endNode){
		//实例化构体
		GameObject go = Instantiate(prefab) as GameObject;
		//添加构体背景纹理到联动数组
		UIWidget[] uns = aniHodler.bgs ?? new UIWidget[0];
		// Each call appends the new tree's widget to aniHodler.bgs, so MainPanelAni fades the
		// trees in and out with the other backgrounds.
		var list = new System.Collections.Generic.List<UIWidget>(uns);
		list.Add(go.GetComponentInChildren<UIWidget>());
		aniHodler.bgs = list.ToArray();
		Transform t = go.transform;
		//设置父节点
		if(t.parent != startNode.parent)
			t.parent = startNode.parent;
		//设置初始位置信息
		if(t.localPosition != startNode.localPosition)
			t.localPosition = startNode.localPosition;
		if(t.localScale != startNode.localScale)
			t.localScale = startNode.localScale;
		if(t.localRotation != startNode.localRotation)
			t.localRotation = startNode.localRotation;
		//设置线性运动参数并创建线性运动器
		var tw = HOTween.To(go.transform,10f,new TweenParms().Prop("localPosition",endNode.localPosition).Prop("localScale",endNode.localScale).Ease(EaseType.EaseInOutQuad).Loops(-1));
		tw.loops = -1;
		//默认先不执行那运动器
		tw.timeScale = 0f;
		return tw;
	}

	private void Awake (){
		texture = GetComponent<UITexture>();
		treeTweeners = new Tweener[10];
		//左侧树线
		treeTweeners[0] = MathTransform(leftTreePrefab,leftStart,leftEnd);
		treeTweeners[1] = MathTransform(leftTreePrefab,leftStart,leftEnd);
		// Left trees start 2 seconds apart (0, 2, 4, 6, 8) and right trees at the odd seconds in
		// between, so the two sides alternate.
		treeTweeners[1].GoTo(2f);
		treeTweeners[2] = MathTransform(leftTreePrefab,leftStart,leftEnd);
		treeTweeners[2].GoTo(4f);
		treeTweeners[3] = MathTransform(leftTreePrefab,leftStart,leftEnd);
		treeTweeners[3].GoTo(6f);
		treeTweeners[4] = MathTransform(leftTreePrefab,leftStart,leftEnd);
		treeTweeners[4].GoTo(8f);
		//右侧树线
		treeTweeners[5] = MathTransform(rightTreePrefab,rightStart,rightEnd);
		treeTweeners[5].GoTo(1f);
		treeTweeners[6] = MathTransform(rightTreePrefab,rightStart,rightEnd);
		treeTweeners[6].GoTo(3f);
		treeTweeners[7] = MathTransform(rightTreePrefab,rightStart,rightEnd);
		treeTweeners[7].GoTo(5f);
		treeTweeners[8] = MathTransform(rightTreePrefab,rightStart,rightEnd);
		treeTweeners[8].GoTo(7f);
		treeTweeners[9] = MathTransform(rightTreePrefab,rightStart,rightEnd);
		treeTweeners[9].GoTo(9f);
	}

	private void Update (){
		//转速联动线性运动器线速率
		foreach(Tweener nan in treeTweeners){
			// The modulo applies only to the step, not the sum; with elapsed 0.1 and a step of
			// -0.3, the result -0.2 is wrapped to 9.8.
			float value = nan.elapsed + MotorControl.speed * treeSpeed % 10f;
			if(value < 0f)
				value  += 10f;
			nan.GoTo(value);
		}
		//转速和方向联动纹路的偏移度
		float val = MotorControl.wheel * speed * Mathf.Abs(MotorControl.speed);
		if(val != 0){
			Rect rect = texture.uvRect;
			rect.x -= val;
			texture.uvRect = rect;
		}
	}
}
