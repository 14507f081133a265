// Stand-in for the game engine's math types: only what the game's scripts and the start call.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z){ this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

		public static Vector3 operator +(Vector3 a, Vector3 b){ return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b){ return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a){ return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d){ return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a){ return a * d; }
		public static Vector3 operator /(Vector3 a, float d){ return a * (1 / d); }

		public static float Dot(Vector3 a, Vector3 b){ return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Project(Vector3 v, Vector3 onNormal){ return onNormal * (Dot(v, onNormal) / Dot(onNormal, onNormal)); }
		public static float Distance(Vector3 a, Vector3 b){ return (a - b).magnitude; }

		// A critically damped spring toward target, as smooth following needs.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime){
			// This stub has no maximum speed and no check against passing the target. Unity's
			// SmoothDamp has both.
			float omega = 2f / smoothTime, t = omega * Time.deltaTime;
			float decay = 1f / (1f + t + 0.48f * t * t + 0.235f * t * t * t);
			Vector3 change = current - target;
			Vector3 temp = (velocity + omega * change) * Time.deltaTime;
			velocity = (velocity - omega * temp) * decay;
			return target + (change + temp) * decay;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y){ this.x = x; this.y = y; }
	}

	// Rotation is not simulated.
	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z){ return identity; }
	}

	public struct Color {
		/// <summary>
		/// This stub has only r, g and b. Unity's Color also has an alpha channel.
		/// </summary>
		public float r, g, b;

		public Color(float r, float g, float b){ this.r = r; this.g = g; this.b = b; }
	}

	public static class Mathf {
		public static int RoundToInt(float f){ return (int)Math.Round(f); }
		public static int FloorToInt(float f){ return (int)Math.Floor(f); }
		public static float Clamp(float v, float min, float max){ return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max){ return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v){ return Clamp(v, 0, 1); }
		public static float Lerp(float a, float b, float t){ return a + (b - a) * Clamp01(t); }
		public static float MoveTowards(float current, float target, float maxDelta){ return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta; }
		public static float Max(float a, float b){ return Math.Max(a, b); }
		public static float Abs(float f){ return Math.Abs(f); }
		public static float Sign(float f){ return f < 0 ? -1 : 1; }
		public static float Sin(float f){ return (float)Math.Sin(f); }
		public static float Cos(float f){ return (float)Math.Cos(f); }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float Range(float min, float max){ return min + (float)random.NextDouble() * (max - min); }
	}
}
