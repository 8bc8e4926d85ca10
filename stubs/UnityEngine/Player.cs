// Stand-in for the Unity player: the frame loop, coroutines, Invoke, destroying, and the host's
// level and bundle builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class YieldInstruction {
		internal virtual bool done { get { return true; } }
	}

	public class WaitForSeconds : YieldInstruction {
		readonly float until;

		public WaitForSeconds (float seconds){
			until = Time.time + seconds;
		}

		internal override bool done { get { return Time.time >= until - 1e-4f; } }
	}

	public class Coroutine : YieldInstruction {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal object waiting;
		internal bool finished;

		internal override bool done { get { return finished; } }
	}

	// Levels are built at once, so an operation is done when it is returned.
	public class AsyncOperation : YieldInstruction {
	}

	public static class Player {
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Func<GameObject>> bundles = new Dictionary<string, Func<GameObject>>();
		// The project's Script Execution Order: a type not named runs at 0, in creation order; higher runs later.
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();
		internal static List<GameObject> newAssets;
		internal static int frame;
		static float fixedTime;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Object> destroys = new List<Object>();

		// Builds objects as a scene file would: they wake when the builder returns.
		public static void Build (Action builder){
			Scene.Build(builder);
		}

		internal static AssetBundle BuildBundle (Func<GameObject> builder){
			newAssets = new List<GameObject>();
			Scene.buildingAssets = true;
			try {
				GameObject main = builder();
				return new AssetBundle{ mainAsset = main, assets = newAssets };
			} finally {
				Scene.buildingAssets = false;
			}
		}

		// The phone pausing or resuming the app.
		public static void Pause (bool paused){
			foreach(GameObject g in Scene.Live())
				Scene.Send(g, "OnApplicationPause", paused, true);
		}

		public static void Run (float seconds){
			for(int n = (int)Math.Round(seconds * 30); n > 0; n--)
				Frame();
		}

		// Start comes once, before a behaviour's first other call.
		static void Each (string message){
			foreach(Behaviour b in Scene.LiveBehaviours().OrderBy(b => executionOrder.GetValueOrDefault(b.GetType()))){
				if(b.live && !b.started){
					b.started = true;
					Scene.Call(b, "Start", null);
				}
				if(b.live && message != null) Scene.Call(b, message, null);
			}
		}

		public static void Frame (){
			frame++;
			// Time advances by a fixed 1/30 s each frame instead of by the measured frame time as
			// in Unity. So Run(1) plays 30 frames and leaves Time.time near 1.
			Time.time += Time.deltaTime;
			Each(null);
			while(fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f){
				fixedTime += Time.fixedDeltaTime;
				float dt = Time.deltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
				Collider.Step();
				Time.deltaTime = dt;
			}
			Each("Update");
			foreach(var inv in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList()){
				invokes.Remove(inv);
				if(inv.owner) Scene.Call(inv.owner, inv.method, null);
			}
			foreach(Coroutine c in coroutines.ToList())
				if(!c.finished && Ready(c.waiting)) Step(c);
			Each("LateUpdate");
			Each("OnGUI");
			List<Object> now = destroys.ToList();
			destroys.Clear();
			foreach(Object o in now)
				DestroyNow(o);
		}

		static bool Ready (object waiting){
			return !(waiting is YieldInstruction y) || y.done;
		}

		static void Step (Coroutine c){
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch(Exception ex) {
				Debug.LogError(ex);
				more = false;
			}
			if(!more){
				c.finished = true;
				coroutines.Remove(c);
			}else
				c.waiting = c.routine.Current;
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine){
			var c = new Coroutine{ routine = routine, owner = owner };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines (Behaviour owner){
			foreach(Coroutine c in coroutines.Where(c => c.owner == (object)owner).ToList()){
				c.finished = true;
				coroutines.Remove(c);
			}
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay){
			invokes.Add((owner, method, Time.time + delay));
		}

		internal static void Destroy (Object o){
			destroys.Add(o);
		}

		static void DestroyNow (Object o){
			if(!o) return;
			if(o is GameObject g){
				List<Transform> tree = g.transform.Subtree().ToList();
				foreach(Transform t in tree)
					t.gameObject.dying = true;
				Scene.Refresh(g);
				foreach(Transform t in tree)
					foreach(Component c in t.gameObject.components.ToList())
						Gone(c);
				foreach(Transform t in tree){
					t.gameObject.destroyed = true;
					Scene.Remove(t.gameObject);
				}
				g.transform.SetParentLocal(null);
			}else if(o is Component c){
				c.dying = true;
				Scene.Refresh(c.gameObject);
				Gone(c);
				c.gameObject.components.Remove(c);
			}
		}

		static void Gone (Component c){
			if(c is MonoBehaviour b){
				StopCoroutines(b);
				if(b.awoken) Scene.Call(b, "OnDestroy", null);
			}
			c.destroyed = true;
		}
	}

	public static class Time {
		public static float time;
		public static float deltaTime = 1f / 30;
		public static float fixedDeltaTime = 0.02f;
	}
}
