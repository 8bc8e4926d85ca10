// Stand-in for the Unity engine's built-in components and assets: audio, camera, the box
// colliders' trigger overlaps, rendering data and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class AudioSettings {
		static int bufferLength = 1024, numBuffers = 4;

		/// <summary>
		/// Always gives 1024 and 4, whereas Unity reports the project's own audio settings.
		/// </summary>
		public static void GetDSPBufferSize (out int bufferLength, out int numBuffers){
			bufferLength = AudioSettings.bufferLength;
			numBuffers = AudioSettings.numBuffers;
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute;
		[NonSerialized] public bool isPlaying;

		// A sound is heard only from an enabled, unmuted source while the listener runs.
		internal static void Sound (AudioClip clip, AudioSource source){
			if(clip && !AudioListener.pause && (source == null || source.enabled && !source.mute && source.gameObject.activeInHierarchy))
				Console.WriteLine("sound: " + clip.name);
		}

		public void Play (){
			isPlaying = true;
			Sound(clip, this);
		}

		public void PlayOneShot (AudioClip clip){
			Sound(clip, this);
		}

		public void Stop (){
			isPlaying = false;
		}
	}

	public class Camera : Behaviour {
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		/// <summary>
		/// Takes the first enabled camera whatever its tag, whereas Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(c => ((Camera)c).enabled); }
		}

		Vector2 pixelSize { get { return new Vector2(rect.width * Screen.width, rect.height * Screen.height); } }

		// An orthographic camera: its view is 2 * orthographicSize high around its position.
		public Vector3 WorldToScreenPoint (Vector3 p){
			Vector3 d = p - transform.position;
			float h = orthographicSize * 2, w = h * pixelSize.x / pixelSize.y;
			return new Vector3((d.x / w + 0.5f) * pixelSize.x + rect.x * Screen.width,
				(d.y / h + 0.5f) * pixelSize.y + rect.y * Screen.height, d.z);
		}

		public Vector3 ScreenToViewportPoint (Vector3 p){
			return new Vector3((p.x - rect.x * Screen.width) / pixelSize.x, (p.y - rect.y * Screen.height) / pixelSize.y, p.z);
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public Collider collider;
	}

	// A box of the given size around its transform's world position.
	public class Collider : Behaviour {
		public Vector3 center, size = Vector3.one;
		public bool isTrigger;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		bool Overlaps (Collider o){
			Vector3 d = transform.position + center - o.transform.position - o.center;
			return Math.Abs(d.x) * 2 < size.x + o.size.x && Math.Abs(d.y) * 2 < size.y + o.size.y && Math.Abs(d.z) * 2 < size.z + o.size.z;
		}

		/// <summary>
		/// Trigger pairs are found with boxes only and need no Rigidbody, which Unity requires for
		/// trigger events; only OnTriggerEnter is sent here, with no OnTriggerStay or
		/// OnTriggerExit.
		/// </summary>
		internal static void Step (){
			List<Collider> live = FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach(Collider t in live.Where(c => c.isTrigger))
				foreach(Collider o in live)
					if(o != t && !now.Contains((o, t)) && t.Overlaps(o))
						now.Add((t, o));
			foreach(var (t, o) in now.Where(p => !touching.Contains(p)).ToList()){
				Scene.Send(t.gameObject, "OnTriggerEnter", o, true);
				Scene.Send(o.gameObject, "OnTriggerEnter", t, true);
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Mesh : Object {
		Vector2[] _uv = new Vector2[0];

		public Vector2[] uv {
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = (Vector2[])value.Clone(); }
		}
	}

	public class MeshFilter : Component {
		public Mesh sharedMesh;

		public Mesh mesh {
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class AnimationCurve {
	}

	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}

	public class ContextMenu : Attribute {
		public ContextMenu (string name){
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string name){
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public readonly Type m_Type0;

		public RequireComponent (Type type){
			m_Type0 = type;
		}
	}
}
