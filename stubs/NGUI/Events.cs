// Stand-in for NGUI's events: the touch dispatch of UICamera, UIEventListener and NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public static RaycastHit lastHit;
	static GameObject touched;
	static Vector3 touchPoint;
	static bool dragged;

	// A touch reaches an object only through its enabled collider.
	static void Send (GameObject go, string message, object arg){
		if(go.collider && go.collider.enabled) Scene.Send(go, message, arg, false);
	}

	static void Hit (GameObject go, Vector3 local){
		lastHit.point = go.transform.TransformPoint(local);
		lastHit.collider = go.collider;
	}

	/// <summary>
	/// The touch goes straight to the named object, unlike NGUI's UICamera, which finds the object
	/// with a raycast from a screen position.
	/// </summary>
	public static void Press (GameObject go, Vector3 local){
		touched = go;
		touchPoint = local;
		dragged = false;
		Hit(go, local);
		Send(go, "OnPress", true);
	}

	public static void Drag (GameObject go, Vector3 local){
		Hit(go, local);
		Vector2 delta = local - touchPoint;
		touchPoint = local;
		dragged = true;
		Send(go, "OnDrag", delta);
	}

	public static void Release (GameObject go){
		Hit(go, go == touched ? touchPoint : Vector3.zero);
		Send(go, "OnPress", false);
		if(!dragged) Send(go, "OnClick", null);
		touched = null;
	}
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	void OnClick (){
		if(onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get (GameObject go){
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools {
	public static void Broadcast (string funcName){
		foreach(GameObject go in Scene.Live())
			Scene.Send(go, funcName, null, false);
	}

	public static void PlaySound (AudioClip clip){
		AudioSource.Sound(clip, null);
	}
}
