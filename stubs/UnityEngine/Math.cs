// Stand-in for the Unity engine: vectors, colours and the maths the game's scripts call.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2 (v.x, v.y);
		}

		public override string ToString () {
			return FormattableString.Invariant ($"({x:0.00}, {y:0.00})");
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 v, float f) {
			return new Vector3 (v.x * f, v.y * f, v.z * f);
		}
	}

	public struct Quaternion {
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}
	}

	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs (f);
		}

		public static float Clamp (float value, float min, float max) {
			return Math.Min (Math.Max (value, min), max);
		}

		public static float Atan2 (float y, float x) {
			return MathF.Atan2 (y, x);
		}

		public static float Cos (float f) {
			return MathF.Cos (f);
		}

		public static float Sin (float f) {
			return MathF.Sin (f);
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color (1, 0, 0); }
		}

		public static Color white {
			get { return new Color (1, 1, 1); }
		}

		public static Color grey {
			get { return new Color (0.5f, 0.5f, 0.5f); }
		}

		public static Color yellow {
			get { return new Color (1, 0.92f, 0.016f); }
		}

		public override string ToString () {
			return FormattableString.Invariant ($"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})");
		}
	}

	public struct Color32 {
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Each channel t of the way from a to b, t held to 0..1 and rounded to a whole step.
		/// </summary>
		public static Color32 Lerp (Color32 a, Color32 b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			// This stub rounds each channel, while Unity's Color32.Lerp truncates after the same
			// clamp. Halfway from 0 to 255 gives 127.5, which becomes 128 here and 127 in Unity.
			return new Color32 (Step (a.r, b.r, t), Step (a.g, b.g, t), Step (a.b, b.b, t), Step (a.a, b.a, t));
		}

		public static implicit operator Color (Color32 c) {
			return new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}

		public static implicit operator Color32 (Color c) {
			return new Color32 (ToByte (c.r), ToByte (c.g), ToByte (c.b), ToByte (c.a));
		}

		static byte Step (byte from, byte to, float t) {
			return (byte)MathF.Round (from + (to - from) * t);
		}

		static byte ToByte (float f) {
			return (byte)MathF.Round (Mathf.Clamp (f, 0, 1) * 255);
		}
	}
}
