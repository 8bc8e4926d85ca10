/*
 * Keeps a GUITexture's inset centred where Awake found it, even in the editor, and sets an NGUI
 * root's manual height from the screen's aspect ratio.
 */
using UnityEngine;

/// <summary>
/// 固定GUITexture的中心点
/// </summary>
[RequireComponent(typeof(GUITexture)),
 ExecuteInEditMode]
public class FixCenter : MonoBehaviour {
	private GUITexture texture;
	private Vector2 orignCenter;

	private void Awake (){
		texture = guiTexture;
		orignCenter = texture.pixelInset.center;
	}

	private void Update (){
		Rect inset = texture.pixelInset;
		if(inset.center != orignCenter){
			inset.center = orignCenter;
			texture.pixelInset = inset;
		}
	}

	[ContextMenu("ResetCenter")]
	private void ResetCenter (){
		orignCenter = texture.pixelInset.center;
	}
}

/// <summary>
/// 固定NGUI的高度清晰度
/// </summary>
[RequireComponent(typeof(UIRoot))]
public class FixWidth:MonoBehaviour{
	private UIRoot root;

	private void Awake (){
		root = GetComponent<UIRoot>();
	}

	private void Update (){
		//屏幕长
		float width = (int)(960f * Screen.height / Screen.width);
		if(width < 640)
			width = 640;
		root.manualHeight = (int)width;
	}
}
