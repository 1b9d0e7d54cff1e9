// Stand-in for the Unity engine's math types (vectors, rotations, colours, Mathf, Random); the
// rotation maths is handed on to System.Numerics.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
		internal Numerics.Vector3 numerics => new Numerics.Vector3 (x, y, z);
		internal static Vector3 From (Numerics.Vector3 v) => new Vector3 (v.X, v.Y, v.Z);
		public Vector3 normalized => numerics == Numerics.Vector3.Zero ? this : From (Numerics.Vector3.Normalize (numerics));

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion
	{
		Numerics.Quaternion q;
		Quaternion (Numerics.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion (Numerics.Quaternion.Identity);

		/// <summary>The rotation whose forward (z) is the given direction and whose up leans to the world's up.</summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			if (forward.numerics == Numerics.Vector3.Zero)
				return identity;
			var f = Numerics.Vector3.Normalize (forward.numerics);
			// A forward straight up or down makes this cross product zero and the rotation NaN in
			// this stub, where Unity still gives a usable rotation.
			var right = Numerics.Vector3.Normalize (Numerics.Vector3.Cross (Numerics.Vector3.UnitY, f));
			var up = Numerics.Vector3.Cross (f, right);
			return new Quaternion (Numerics.Quaternion.CreateFromRotationMatrix (new Numerics.Matrix4x4 (
				right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion (Numerics.Quaternion.Slerp (a.q, b.q, Math.Clamp (t, 0, 1)));
		public static Vector3 operator * (Quaternion rotation, Vector3 v) => Vector3.From (Numerics.Vector3.Transform (v.numerics, rotation.q));
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static int RoundToInt (float f) => (int)Math.Round (f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		/// <summary>From min up to, not including, max.</summary>
		public static int Range (int min, int max) => random.Next (min, max);
	}
}
