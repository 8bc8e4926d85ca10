using System;
using System.Reflection;
using UnityEngine;

// Small helpers for building objects the way a scene or bundle file holds them.
static class Build {
	public static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0){
		var go = new GameObject(name);
		if(parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T> (GameObject go) where T : Component {
		return go.AddComponent<T>();
	}

	// A control a finger can reach: it has a collider.
	public static GameObject Button (string name, GameObject parent, float x = 0, float y = 0, float size = 60){
		GameObject go = Obj(name, parent, x, y);
		Add<Collider>(go).size = new Vector3(size, size, 1);
		return go;
	}

	// A button with "on", "off" and "icon" children.
	public static GameObject Toggle (string name, GameObject parent, float x, float y){
		GameObject go = Button(name, parent, x, y);
		Obj("on", go, 20, 0);
		Obj("off", go, -20, 0);
		Obj("icon", go, 20, 0);
		return go;
	}

	public static void Back (GameObject parent){
		Add<ActivePanel>(Button("back", parent, -440, 280)).Target = "home";
	}

	// Fills a field that the scripts keep private with [SerializeField], as a scene file does.
	public static void Set (object target, string field, object value){
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	public static AudioClip Clip (string name, float length = 1){
		return new AudioClip{ name = name, length = length };
	}

	public static AudioSource Source (string name, GameObject parent, float length){
		AudioSource source = Add<AudioSource>(Obj(name, parent));
		source.clip = Clip(name, length);
		return source;
	}

	public static Mesh Quad (){
		return new Mesh{ uv = new[]{ new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1), new Vector2(1, 1) } };
	}
}
