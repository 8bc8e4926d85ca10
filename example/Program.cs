/*
 * Runs the host: it registers the scenes, builds the loading scene (or the test scene with
 * --test), then reads commands from standard input, one per line, until the input ends. Each
 * command is echoed and then carried out. A command either sets device state or time (screen size,
 * tilt, pairing, connection, platform, wait, pause) or acts on an object found by its name. Acting
 * on an object means touching it through UICamera, sending it a message, or printing what a player
 * would see of it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: opens the first scene, then reads commands, one a line, and runs them.
static class Program {
	static void Main (string[] args){
		// With the invariant culture, numbers and vectors print with a '.' decimal point, matching
		// how F parses them.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		Player.Build(args.Contains("--test") ? Scenes.Test : Scenes.Loading);
		string line;
		while((line = Console.ReadLine()) != null)
			if(line.Trim().Length > 0) Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	static float F (string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Command (string[] a){
		Console.WriteLine("> " + string.Join(" ", a));
		// The lookup happens for every command with a second word; GameObject.Find reaches only
		// active objects, so show falls back to Hidden.
		GameObject go = a.Length > 1 ? GameObject.Find(a[1]) : null;
		switch(a[0]){
		case "wait": Player.Run(F(a[1])); return;
		case "screen":
			Screen.width = int.Parse(a[1]);
			Screen.height = int.Parse(a[2]);
			return;
		case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); return;
		case "pair": CarApi.isPaired = a[1] == "on"; return;
		case "connect": CarApi.isConnected = a[1] == "on"; return;
		case "platform": Application.platform = Enum.Parse<RuntimePlatform>(a[1]); return;
		case "pause": Player.Pause(true); return;
		case "resume": Player.Pause(false); return;
		case "show": Show(go ?? Hidden(a[1]), a[1]); return;
		}
		// Only object commands get here, because every state command returns from the first
		// switch.
		if(!go){
			Console.WriteLine("no object " + (a.Length > 1 ? a[1] : ""));
			return;
		}
		// The point is local to the object, for example "press throttle 0 100" gives (0, 100, 0);
		// send is left out because its third word is a message name, and with fewer than four
		// words the point is zero.
		Vector3 at = a.Length > 3 && a[0] != "send" ? new Vector3(F(a[2]), F(a[3]), 0) : Vector3.zero;
		switch(a[0]){
		// With no drag between the press and the release, UICamera's Release also sends OnClick.
		case "tap":
			UICamera.Press(go, at);
			UICamera.Release(go);
			break;
		case "press": UICamera.Press(go, at); break;
		case "drag": UICamera.Drag(go, at); break;
		case "release": UICamera.Release(go); break;
		case "mouse":
			Input.mousePosition = at;
			go.SendMessage("OnMouseDrag");
			break;
		// The optional fourth word goes as a string argument, otherwise null.
		case "send": go.SendMessage(a[2], a.Length > 3 ? a[3] : null); break;
		default: Console.WriteLine("unknown command " + a[0]); break;
		}
	}

	// An inactive object under a live one, which GameObject.Find does not reach.
	static GameObject Hidden (string name){
		// The search is depth-first below every transform, and the first name match wins; a node
		// reached through more than one ancestor can show up again, but that does not change which
		// match is first.
		return UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().SelectMany(Under)
			.FirstOrDefault(t => t.name == name)?.gameObject;
	}

	static System.Collections.Generic.IEnumerable<Transform> Under (Transform t){
		for(int i = 0; i < t.childCount; i++){
			yield return t.GetChild(i);
			foreach(Transform c in Under(t.GetChild(i)))
				yield return c;
		}
	}

	// What a player would see of the object.
	static void Show (GameObject go, string name){
		if(!go){
			Console.WriteLine("no object " + name);
			return;
		}
		Transform t = go.transform;
		string s = name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " pos " + t.localPosition
			+ " scale " + t.localScale + " z " + t.localEulerAngles.z.ToString("F2");
		// Each component present adds its own part in this fixed order. A UISprite is also a
		// UIWidget, so a sprite line shows both the sprite part and the widget part.
		if(go.GetComponent<UISprite>() is UISprite sprite) s += " sprite " + sprite.spriteName;
		if(go.GetComponent<UISpriteAnimation>() is UISpriteAnimation ani) s += " fps " + ani.framesPerSecond;
		if(go.GetComponent<UISlider>() is UISlider slider) s += " slider " + slider.sliderValue.ToString("F2");
		if(go.GetComponent<UIWidget>() is UIWidget w) s += " widget " + (w.enabled ? "shown" : "hidden") + " alpha " + w.alpha.ToString("F2");
		if(go.GetComponent<UITexture>() is UITexture tex) s += " uvRect " + tex.uvRect;
		// For a mesh from Build.Quad the first uv starts at (0, 0).
		if(go.GetComponent<MeshFilter>() is MeshFilter mf) s += " uv " + mf.sharedMesh.uv[0];
		if(go.GetComponent<UIRoot>() is UIRoot root) s += " manualHeight " + root.manualHeight;
		if(go.GetComponent<Camera>() is Camera cam) s += " rect " + cam.rect + " size " + cam.orthographicSize.ToString("F2");
		if(go.GetComponent<GUITexture>() is GUITexture gui) s += " pixelInset " + gui.pixelInset;
		if(go.GetComponent<AudioSource>() is AudioSource audio) s += " pitch " + audio.pitch.ToString("F2") + " volume " + audio.volume.ToString("F2");
		if(go.GetComponent<Renderer>() is Renderer r) s += " texture " + (r.material.mainTexture ? r.material.mainTexture.name : "none") + " color " + r.material.color;
		if(t.childCount > 0) s += " children " + string.Join(",", Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name));
		Console.WriteLine(s);
	}
}
