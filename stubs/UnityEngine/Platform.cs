// Stand-in for the Unity engine's platform services: input, screen, application, loading,
// saved settings and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum SystemLanguage { Chinese, English }
	public enum ScreenOrientation { LandscapeLeft, LandscapeRight }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Input {
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static Vector3 mousePosition;
	}

	public static class Screen {
		public static int width = 960, height = 640;
		static int _sleepTimeout;
		static ScreenOrientation _orientation = ScreenOrientation.LandscapeLeft;

		public static int sleepTimeout {
			get { return _sleepTimeout; }
			set {
				if(_sleepTimeout != value) Console.WriteLine("screen: sleepTimeout " + value);
				_sleepTimeout = value;
			}
		}

		public static ScreenOrientation orientation {
			get { return _orientation; }
			set {
				if(_orientation != value) Console.WriteLine("screen: " + value);
				_orientation = value;
			}
		}
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string streamingAssetsPath = Path.GetFullPath("StreamingAssets");

		public static AsyncOperation LoadLevelAdditiveAsync (string name){
			// The level's builder runs before this returns, so its objects already exist and have
			// woken when the caller resumes. In Unity the load finishes on a later frame.
			if(Player.levels.TryGetValue(name, out Action builder))
				Player.Build(builder);
			else
				Debug.LogError("level " + name + " not found");
			return new AsyncOperation();
		}

		// The phone hands the address to its browser or mail app, which this host does not have.
		public static void OpenURL (string url){
			Console.WriteLine("url: " + url);
		}
	}

	public class WWW : YieldInstruction {
		public readonly string url;
		readonly int frame = Player.frame;
		AssetBundle bundle;

		public WWW (string url){
			this.url = url;
		}

		string file { get { return Path.GetFileName(url); } }
		public bool isDone { get { return Player.frame > frame; } }
		internal override bool done { get { return isDone; } }

		public string error {
			get { return !isDone || Player.bundles.ContainsKey(file) ? null : "not found: " + file; }
		}

		public AssetBundle assetBundle {
			get {
				if(bundle == null && error == null && isDone)
					bundle = Player.BuildBundle(Player.bundles[file]);
				return bundle;
			}
		}
	}

	public class AssetBundle : Object {
		public Object mainAsset;
		internal List<GameObject> assets;

		public Object Load (string name, Type type){
			return assets.SelectMany(g => g.components.Prepend<Object>(g)).FirstOrDefault(o => o.name == name && type.IsInstanceOfType(o));
		}

		public void Unload (bool unloadAllLoadedObjects){
			if(unloadAllLoadedObjects)
				foreach(GameObject g in assets)
					foreach(Transform t in g.transform.Subtree())
						t.gameObject.destroyed = true;
			assets.Clear();
		}
	}

	public static class Resources {
		// Missing art is a blank placeholder of that name.
		public static Object Load (string name){
			// Every name gives a new Texture2D, whatever kind of asset was asked for. Unity
			// returns null for a name that has no asset.
			return new Texture2D{ name = name };
		}

		public static AsyncOperation UnloadUnusedAssets (){
			return new AsyncOperation();
		}
	}

	// Keeps its keys in a text file, one "key<TAB>value" a line, so they last between starts.
	public static class PlayerPrefs {
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> keys;

		static Dictionary<string, string> Keys {
			get {
				if(keys == null)
					keys = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t', 2)).Where(p => p.Length == 2)
						.ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return keys;
			}
		}

		static void Save (){
			File.WriteAllLines(path, Keys.Select(p => p.Key + "\t" + p.Value));
		}

		public static bool HasKey (string key){ return Keys.ContainsKey(key); }

		public static int GetInt (string key, int defaultValue){
			return Keys.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		}

		public static int GetInt (string key){ return GetInt(key, 0); }

		public static string GetString (string key){
			return Keys.TryGetValue(key, out string v) ? v : "";
		}

		public static void SetInt (string key, int value){ SetString(key, value.ToString()); }

		public static void SetString (string key, string value){
			Keys[key] = value;
			Save();
		}

		public static void DeleteKey (string key){
			if(Keys.Remove(key)) Save();
		}
	}

	public static class Debug {
		static string Text (object o){
			// An exception is logged as its type and message only, without the stack trace that
			// Unity prints.
			return o is Exception e ? e.GetType().FullName + ": " + e.Message : o + "";
		}

		public static void Log (object message){ Console.WriteLine("log: " + Text(message)); }
		public static void LogWarning (object message){ Console.WriteLine("warning: " + Text(message)); }
		public static void LogWarning (object message, Object context){ LogWarning(message); }
		public static void LogError (object message){ Console.WriteLine("error: " + Text(message)); }
		public static void LogError (object message, Object context){ LogError(message); }

		public static void DrawLine (Vector3 start, Vector3 end, Color color){
			Console.WriteLine("line: " + start + " to " + end + " " + color);
		}
	}

	public static class GUI {
		public static void Box (Rect position, string text){
			Console.WriteLine("box: " + position + " " + text);
		}
	}
}
