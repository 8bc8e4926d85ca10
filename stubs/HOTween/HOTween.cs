// Stand-in for HOTween: tweens of float, Vector3 and Color fields and properties, advanced every
// frame with delay, loops, time scale and the standard ease curves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween {
	/// <summary>
	/// This enum has only four ease types, while HOTween offers many more, such as Linear and the
	/// sine, cubic and elastic curves; any other value set here falls into the bounce curve.
	/// </summary>
	public enum EaseType { EaseInOutQuad, EaseInBack, EaseOutBack, EaseOutBounce }

	public static class HOTween {
		internal static readonly List<Tweener> tweens = new List<Tweener>();

		public static void Init (){
			if(!UnityEngine.Object.FindObjectOfType(typeof(TweenRunner)))
				new UnityEngine.GameObject("HOTween").AddComponent<TweenRunner>();
		}

		public static Tweener To (object target, float duration, TweenParms parms){
			return Start(target, duration, parms, false);
		}

		public static Tweener From (object target, float duration, TweenParms parms){
			return Start(target, duration, parms, true);
		}

		static Tweener Start (object target, float duration, TweenParms parms, bool from){
			Init();
			var tw = new Tweener(target, duration, parms, from);
			tweens.Add(tw);
			if(from) tw.Apply();
			return tw;
		}
	}

	public class TweenParms {
		internal readonly List<(string name, object value)> props = new List<(string, object)>();
		internal EaseType ease = EaseType.EaseOutBack;
		internal float delay;
		internal int loops = 1;

		public TweenParms Prop (string name, object value){
			props.Add((name, value is ABSTweenPlugin p ? p.value : value));
			return this;
		}

		public TweenParms Ease (EaseType easeType){
			ease = easeType;
			return this;
		}

		// Amplitude and period shape only elastic curves, which the scripts do not use.
		public TweenParms Ease (EaseType easeType, float amplitude, float period){
			return Ease(easeType);
		}

		public TweenParms Delay (float seconds){
			delay = seconds;
			return this;
		}

		public TweenParms Loops (int count){
			loops = count;
			return this;
		}
	}

	public class Tweener {
		class Member {
			public MemberInfo info;
			public object from, to;
		}

		readonly object target;
		readonly float duration;
		readonly EaseType ease;
		readonly List<Member> members = new List<Member>();
		float delayLeft, position;
		public int loops;
		public float timeScale = 1;
		public float elapsed { get; private set; }
		internal bool isComplete;

		internal Tweener (object target, float duration, TweenParms parms, bool from){
			this.target = target;
			this.duration = duration;
			ease = parms.ease;
			delayLeft = parms.delay;
			loops = parms.loops;
			foreach(var (name, value) in parms.props){
				// A plugin value is unwrapped when the property is added, so a PlugVector3 or
				// PlugColor tween just interpolates to its end value, with none of the plugin's
				// own options.
				MemberInfo info = (MemberInfo)target.GetType().GetProperty(name) ?? target.GetType().GetField(name);
				object now = Get(info), given = Convert(value, now.GetType());
				members.Add(new Member{ info = info, from = from ? given : now, to = from ? now : given });
			}
		}

		object Get (MemberInfo info){
			return info is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)info).GetValue(target);
		}

		static object Convert (object v, Type type){
			return type == typeof(float) ? System.Convert.ToSingle(v) : v;
		}

		internal void Advance (float dt){
			dt *= timeScale;
			if(delayLeft > 0){
				delayLeft -= dt;
				if(delayLeft > 0) return;
				dt = -delayLeft;
				delayLeft = 0;
			}
			position += dt;
			Apply();
		}

		public void GoTo (float time){
			position = time;
			Apply();
		}

		public IEnumerator WaitForCompletion (){
			while(!isComplete)
				yield return null;
		}

		internal void Apply (){
			if(target is UnityEngine.Object o && !o){
				isComplete = true;
				return;
			}
			float t;
			if(loops >= 0 && position >= duration * Math.Max(loops, 1)){
				isComplete = true;
				t = duration;
			}else
				t = UnityEngine.Mathf.Repeat(position, duration);
			elapsed = t;
			float k = Curve(t / duration);
			foreach(Member m in members){
				object v = m.from is float a ? a + ((float)m.to - a) * k
					: m.from is UnityEngine.Vector3 va ? va + ((UnityEngine.Vector3)m.to - va) * k
					: (object)Lerp((UnityEngine.Color)m.from, (UnityEngine.Color)m.to, k);
				if(m.info is PropertyInfo p) p.SetValue(target, v);
				else ((FieldInfo)m.info).SetValue(target, v);
			}
		}

		static UnityEngine.Color Lerp (UnityEngine.Color a, UnityEngine.Color b, float k){
			return new UnityEngine.Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
		}

		float Curve (float t){
			const float s = 1.70158f;
			switch(ease){
			case EaseType.EaseInOutQuad:
				return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case EaseType.EaseInBack:
				return t * t * ((s + 1) * t - s);
			case EaseType.EaseOutBack:
				t -= 1;
				return t * t * ((s + 1) * t + s) + 1;
			default:
				if(t < 1 / 2.75f) return 7.5625f * t * t;
				if(t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if(t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			}
		}
	}
}

namespace Holoville.HOTween.Core {
	// Advances every running tween once a frame.
	public class TweenRunner : UnityEngine.MonoBehaviour {
		void Update (){
			foreach(Tweener tw in HOTween.tweens.ToList())
				tw.Advance(UnityEngine.Time.deltaTime);
			HOTween.tweens.RemoveAll(tw => tw.isComplete);
		}
	}
}

namespace Holoville.HOTween.Plugins.Core {
	public abstract class ABSTweenPlugin {
		internal object value;
	}

	public class PlugVector3 : ABSTweenPlugin {
		public PlugVector3 (UnityEngine.Vector3 endValue){
			value = endValue;
		}
	}

	public class PlugColor : ABSTweenPlugin {
		public PlugColor (UnityEngine.Color endValue){
			value = endValue;
		}
	}
}
