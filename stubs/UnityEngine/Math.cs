// Stand-in for the Unity engine's math types, with the engine's own definitions.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y){
			this.x = x;
			this.y = y;
		}

		public static bool operator == (Vector2 a, Vector2 b){ return a.x == b.x && a.y == b.y; }
		public static bool operator != (Vector2 a, Vector2 b){ return !(a == b); }
		public override bool Equals (object o){ return o is Vector2 v && v == this; }
		public override int GetHashCode (){ return (x, y).GetHashCode(); }
		public override string ToString (){ return FormattableString.Invariant($"({x:F2}, {y:F2})"); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this(x, y, 0){
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public static float Dot (Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance (Vector3 a, Vector3 b){ return (a - b).magnitude; }
		public static Vector3 Scale (Vector3 a, Vector3 b){ return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static float Angle (Vector3 from, Vector3 to){
			float d = from.magnitude * to.magnitude;
			if(d < 1e-15f) return 0;
			return (float)(Math.Acos(Mathf.Clamp(Dot(from, to) / d, -1, 1)) * 180 / Math.PI);
		}

		public static void OrthoNormalize (ref Vector3 normal, ref Vector3 tangent){
			normal = normal.normalized;
			tangent = (tangent - normal * Dot(normal, tangent)).normalized;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a){ return a * d; }
		public static Vector3 operator / (Vector3 a, float d){ return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b){ return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b){ return !(a == b); }
		public static implicit operator Vector2 (Vector3 v){ return new Vector2(v.x, v.y); }
		public static implicit operator Vector3 (Vector2 v){ return new Vector3(v.x, v.y, 0); }
		public override bool Equals (object o){ return o is Vector3 v && v == this; }
		public override int GetHashCode (){ return (x, y, z).GetHashCode(); }
		public override string ToString (){ return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})"); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w){
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Private here, though Unity's AngleAxis is public, so game code cannot call
		/// Quaternion.AngleAxis against this stub.
		/// </summary>
		static Quaternion AngleAxis (float angle, Vector3 axis){
			double h = angle * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		// The engine turns about z, then x, then y.
		public static Quaternion Euler (Vector3 e){
			return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, Vector3.forward);
		}

		public static Quaternion Inverse (Quaternion q){
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		// Read back in 0..360 from the matrix of y * x * z turns.
		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double ex = Math.Asin(Math.Clamp(-m12, -1, 1)), ey, ez;
				if(Math.Abs(m12) < 0.99999){
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}else{
					ey = Math.Atan2(-(2 * (x * z - w * y)), 1 - 2 * (y * y + z * z));
					ez = 0;
				}
				Func<double, float> deg = r => Mathf.Repeat((float)(r * 180 / Math.PI), 360);
				return new Vector3(deg(ex), deg(ey), deg(ez));
			}
		}

		public static Quaternion operator * (Quaternion a, Quaternion b){
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v){
			var u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Cross(u, v);
			return v + q.w * t + Cross(u, t);
		}

		static Vector3 Cross (Vector3 a, Vector3 b){
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static bool operator == (Quaternion a, Quaternion b){
			return Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w) > 0.999999f;
		}

		public static bool operator != (Quaternion a, Quaternion b){ return !(a == b); }
		public override bool Equals (object o){ return o is Quaternion q && q == this; }
		/// <summary>
		/// With no ToString override, a Quaternion prints as the type name UnityEngine.Quaternion,
		/// where Unity prints its four components.
		/// </summary>
		public override int GetHashCode (){ return (x, y, z, w).GetHashCode(); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height){
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center {
			get { return new Vector2(x + width / 2, y + height / 2); }
			set {
				x = value.x - width / 2;
				y = value.y - height / 2;
			}
		}

		public static bool operator == (Rect a, Rect b){
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}

		public static bool operator != (Rect a, Rect b){ return !(a == b); }
		public override bool Equals (object o){ return o is Rect r && r == this; }
		public override int GetHashCode (){ return (x, y, width, height).GetHashCode(); }
		public override string ToString (){ return FormattableString.Invariant($"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})"); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a){
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public override string ToString (){ return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}

	public static class Mathf {
		public static float Abs (float f){ return Math.Abs(f); }
		public static float Sign (float f){ return f >= 0 ? 1 : -1; }
		public static int FloorToInt (float f){ return (int)Math.Floor(f); }
		public static float Clamp (float v, float min, float max){ return v < min ? min : v > max ? max : v; }
		public static float Repeat (float t, float length){ return t - (float)Math.Floor(t / length) * length; }
		public static float Lerp (float a, float b, float t){ return a + (b - a) * Clamp(t, 0, 1); }

		public static float LerpAngle (float a, float b, float t){
			float delta = Repeat(b - a, 360);
			if(delta > 180) delta -= 360;
			return a + delta * Clamp(t, 0, 1);
		}

		public static float MoveTowards (float current, float target, float maxDelta){
			if(Math.Abs(target - current) <= maxDelta) return target;
			return current + Sign(target - current) * maxDelta;
		}

		// Gradient noise on the unit lattice, 0.5 at every lattice point, kept in 0..1.
		public static float PerlinNoise (float x, float y){
			// The gradients come from this stub's own hash of each lattice point, not from Unity's
			// noise, so a given x, y gives a different value than in the engine. The final clamp
			// also keeps every result inside 0..1, where Unity's values can stray slightly outside
			// that range.
			int x0 = FloorToInt(x), y0 = FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Func<int, int, float, float, float> grad = (ix, iy, dx, dy) => {
				double a = (unchecked(ix * 374761393 + iy * 668265263) * 1274126177 >> 8 & 0xffff) * Math.PI * 2 / 65536;
				return (float)(Math.Cos(a) * dx + Math.Sin(a) * dy);
			};
			Func<float, float> fade = t => t * t * t * (t * (t * 6 - 15) + 10);
			float top = Lerp(grad(x0, y0, fx, fy), grad(x0 + 1, y0, fx - 1, fy), fade(fx));
			float bottom = Lerp(grad(x0, y0 + 1, fx, fy - 1), grad(x0 + 1, y0 + 1, fx - 1, fy - 1), fade(fx));
			return Clamp(Lerp(top, bottom, fade(fy)) * 0.7071f + 0.5f, 0, 1);
		}
	}
}
