// Stand-in for the Unity engine's object model: objects, game objects, components and behaviours.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		[NonSerialized] internal string _name = "";
		[NonSerialized] internal bool destroyed, dying, asset;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool (Object o){
			return !((object)o == null || o.destroyed);
		}

		public static bool operator == (Object a, Object b){
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b){
			return !(a == b);
		}

		public override bool Equals (object o){
			return o is Object other ? this == other : o == null && !this;
		}

		public override int GetHashCode (){
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString (){
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy (Object o){
			if(o) Player.Destroy(o);
		}

		// Nothing unloads a scene in this host, so everything already outlives a load.
		public static void DontDestroyOnLoad (Object o){
		}

		public static Object Instantiate (Object original){
			// This casts to GameObject, so passing a component throws InvalidCastException. Unity
			// instead clones the component's whole game object and returns the copied component.
			return Scene.Clone((GameObject)original);
		}

		public static Object[] FindObjectsOfType (Type type){
			return Scene.Live().SelectMany(g => g.components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
		}

		public static Object[] FindSceneObjectsOfType (Type type){
			return FindObjectsOfType(type);
		}

		public static Object FindObjectOfType (Type type){
			return FindObjectsOfType(type).FirstOrDefault();
		}
	}

	public class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;

		public GameObject (string name){
			_name = name;
			Scene.Register(this);
			AddComponentInternal(typeof(Transform));
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool active {
			get { return activeSelf; }
			set {
				activeSelf = value;
				Scene.Refresh(this);
			}
		}

		public bool activeInHierarchy {
			get {
				for(Transform t = transform; t != null; t = t.parent)
					if(!t.gameObject.activeSelf || t.gameObject.dying) return false;
				return !asset && !destroyed;
			}
		}

		public void SetActiveRecursively (bool state){
			foreach(Transform t in transform.Subtree())
				t.gameObject.activeSelf = state;
			Scene.Refresh(this);
		}

		internal Component AddComponentInternal (Type type){
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.asset = asset;
			components.Add(c);
			return c;
		}

		public Component AddComponent (Type type){
			// Only the first type named by each RequireComponent is read. Unity also adds the
			// second and third types that the attribute can name.
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = AddComponentInternal(type);
			Scene.Refresh(this);
			return c;
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent (Type type){
			return components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return transform.Subtree().Where(t => t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.components.OfType<T>()).Where(c => c).ToArray();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public static GameObject Find (string name){
			if(name.Contains('/')){
				string[] parts = name.Trim('/').Split('/');
				foreach(GameObject g in Scene.Live())
					if(g.transform.parent == null && g.name == parts[0]){
						Transform t = g.transform;
						for(int i = 1; i < parts.Length && t; i++)
							t = t.FindChild(parts[i]);
						if(t && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Scene.Live().FirstOrDefault(g => g.name == name);
		}

		public void SendMessage (string method){
			SendMessage(method, null);
		}

		public void SendMessage (string method, object value){
			if(!Scene.Send(this, method, value, false))
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object {
		[NonSerialized] public GameObject gameObject;

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T> () where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component {
		bool _enabled = true;
		[NonSerialized] internal bool awoken, live, started;

		public bool enabled {
			get { return _enabled; }
			set {
				_enabled = value;
				Scene.Refresh(gameObject);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (System.Collections.IEnumerator routine){
			return Player.StartCoroutine(this, routine);
		}

		public void Invoke (string method, float delay){
			Player.Invoke(this, method, delay);
		}
	}

	// The live scene: registration, waking, messages and cloning.
	static class Scene {
		static readonly List<GameObject> all = new List<GameObject>();
		internal static List<GameObject> building;
		internal static bool buildingAssets;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static void Register (GameObject g){
			if(buildingAssets){
				g.asset = true;
				Player.newAssets.Add(g);
				return;
			}
			all.Add(g);
			building?.Add(g);
		}

		internal static void Remove (GameObject g){
			all.Remove(g);
		}

		internal static IEnumerable<GameObject> Live (){
			return all.Where(g => g.activeInHierarchy).ToList();
		}

		internal static List<Behaviour> LiveBehaviours (){
			return all.SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.live).ToList();
		}

		// Brings every behaviour under g to the state its flags ask for: Awake once on an active
		// object, then OnEnable or OnDisable, parents before children.
		internal static void Refresh (GameObject g){
			if(building != null || g.asset) return;
			foreach(Transform t in g.transform.Subtree()){
				foreach(Behaviour b in t.gameObject.components.OfType<Behaviour>().ToList()){
					bool active = t.gameObject.activeInHierarchy;
					if(active && !b.awoken && !b.dying){
						b.awoken = true;
						Call(b, "Awake", null);
					}
					bool should = active && b.enabled && b.awoken && !b.dying;
					if(should && !b.live){
						b.live = true;
						Call(b, "OnEnable", null);
					}else if(!should && b.live){
						b.live = false;
						Call(b, "OnDisable", null);
						// A behaviour's coroutines stop whenever it stops being live, including
						// when only enabled is set false. Unity keeps a disabled behaviour's
						// coroutines running and stops them only when its game object is
						// deactivated or it is destroyed.
						Player.StopCoroutines(b);
					}
				}
			}
		}

		internal static void Build (Action builder){
			var made = building = new List<GameObject>();
			try {
				builder();
			} finally {
				building = null;
			}
			foreach(GameObject g in made)
				Refresh(g);
		}

		static MethodInfo[] Methods (Type type, string name){
			if(!methods.TryGetValue((type, name), out var found)){
				var list = new List<MethodInfo>();
				for(Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(type, name)] = found = list.ToArray();
			}
			return found;
		}

		// Calls a message on one component; a message with an argument also reaches a method
		// that takes none. Returns whether the component had it.
		internal static bool Call (Component c, string name, object arg){
			MethodInfo[] found = Methods(c.GetType(), name);
			MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (arg == null ? 0 : 1))
				?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
			if(m == null) return false;
			try {
				object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[]{ arg });
				if(r is System.Collections.IEnumerator e && c is MonoBehaviour mb)
					mb.StartCoroutine(e);
			} catch(TargetInvocationException ex) {
				Debug.LogError(ex.InnerException);
			}
			return true;
		}

		internal static bool Send (GameObject g, string name, object arg, bool liveOnly){
			bool any = false;
			foreach(var b in g.components.OfType<MonoBehaviour>().ToList())
				if(b && (!liveOnly || b.live))
					any |= Call(b, name, arg);
			return any;
		}

		internal static GameObject Clone (GameObject original){
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map, original.name + "(Clone)");
			foreach(var pair in map)
				if(pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if(building == null) Refresh(copy);
			return copy;
		}

		static GameObject CloneTree (GameObject g, Dictionary<Object, Object> map, string name){
			var copy = new GameObject(name){ activeSelf = g.activeSelf };
			map[g] = copy;
			Transform from = g.transform, to = copy.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach(Component c in g.components.Skip(1))
				map[c] = copy.AddComponentInternal(c.GetType());
			foreach(Transform child in from.children.ToList())
				CloneTree(child.gameObject, map, child.name).transform.SetParentLocal(to);
			return copy;
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map){
			for(Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					// Every field not marked NonSerialized is copied, private ones included.
					// References to lists, other class instances and arrays holding none of the
					// cloned objects are copied as they are, so the clone shares them. Unity
					// copies only serialized fields, gives the clone its own arrays and lists, and
					// leaves unserialized private fields at their initial values.
					if(f.IsDefined(typeof(NonSerializedAttribute))) continue;
					object v = f.GetValue(from);
					if(v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
					else if(v is Object[] arr && arr.Any(x => x != null && map.ContainsKey(x))){
						var a = (Object[])arr.Clone();
						for(int i = 0; i < a.Length; i++)
							if(a[i] != null && map.TryGetValue(a[i], out var m)) a[i] = m;
						v = a;
					}
					f.SetValue(to, v);
				}
		}
	}
}
