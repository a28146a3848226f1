// Stand-in for the Unity engine: vectors, colour, maths, random numbers, time, attributes and the keyboard.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public const float Deg2Rad = (float)Math.PI / 180f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Random {
		/// <summary>
		/// This uses a seeded System.Random, so the sequence for a given seed differs from the one
		/// Unity's own generator gives.
		/// </summary>
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }

		// The int overload excludes max, and gives min when max <= min.
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 for every frame, so 50 steps make a second; Unity measures each frame's
		/// real duration.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	// The keys are "left", "right", "space" and "f"; Host presses and releases them.
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();

		/// <summary>
		/// Only Horizontal is read here, from the left and right keys alone; Unity's default axis
		/// also reads a and d.
		/// </summary>
		public static float GetAxisRaw(string axis) {
			return axis == "Horizontal" ? (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0) : 0;
		}

		public static bool GetButtonDown(string button) { return button == "Jump" && down.Contains("space"); }
		public static bool GetKeyUp(string key) { return up.Contains(key); }

		internal static void Press(string key) { if (held.Add(key)) down.Add(key); }
		internal static void Release(string key) { if (held.Remove(key)) up.Add(key); }
		internal static void NextFrame() { down.Clear(); up.Clear(); }
		internal static void Clear() { held.Clear(); NextFrame(); }
	}
}
