// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours, rectangles and random numbers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
	}

	/// <summary>
	/// Unity's Quaternion == allows a small tolerance, but this stub defines no ==; Equals compares
	/// exactly in both.
	/// </summary>
	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Degrees about z, then x, then y, as Unity turns them.
		public static Quaternion Euler (float x, float y, float z) => Turn (0, 1, 0, y) * Turn (1, 0, 0, x) * Turn (0, 0, 1, z);
		public static Quaternion Euler (Vector3 angles) => Euler (angles.x, angles.y, angles.z);

		static Quaternion Turn (float ax, float ay, float az, float degrees)
		{
			var half = degrees * Math.PI / 360;
			var sin = (float)Math.Sin (half);
			return new Quaternion (ax * sin, ay * sin, az * sin, (float)Math.Cos (half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	// Nothing is drawn, so a region is not kept.
	public struct Rect
	{
		public Rect (float x, float y, float width, float height)
		{
		}
	}

	public static class Mathf
	{
		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		// The upper bound is excluded.
		public static int Range (int min, int max) => generator.Next (min, max);

		// Both bounds are included.
		public static float Range (float min, float max) => min + (max - min) * generator.Next (int.MaxValue) / (int.MaxValue - 1f);
	}
}
