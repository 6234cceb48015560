// Stand-in for Unity's value types and math helpers: Vector2/3/4, Color, Mathf, Random (seeded, so runs repeat).
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float f)
		{
			return new Vector2(a.x * f, a.y * f);
		}

		public override string ToString()
		{
			// Uses default float formatting, unlike Unity, which prints a fixed number of
			// decimals.
			return "(" + x + ", " + y + ")";
		}
	}

	[Serializable]
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f)
		{
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public static Vector3 operator /(Vector3 a, float f)
		{
			return new Vector3(a.x / f, a.y / f, a.z / f);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static Vector3 Scale(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal Vector3 Inverse()
		{
			return new Vector3(x == 0 ? 0 : 1 / x, y == 0 ? 0 : 1 / y, z == 0 ? 0 : 1 / z);
		}
	}

	[Serializable]
	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color(float r, float g, float b) : this(r, g, b, 1)
		{
		}

		public static Color white
		{
			get { return new Color(1, 1, 1); }
		}

		public static Color red
		{
			get { return new Color(1, 0, 0); }
		}
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 1 makes every run repeat, unlike Unity, which picks a new seed at
		/// startup.
		/// </summary>
		internal static System.Random generator = new System.Random(1);

		public static float Range(float min, float max)
		{
			// Can never return max, since NextDouble stays below 1, whereas Unity's float Range
			// includes max.
			return min + (float)generator.NextDouble() * (max - min);
		}

	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f, MidpointRounding.ToEven);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}

		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int Clamp(int value, int min, int max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Sqrt(float f)
		{
			return (float)Math.Sqrt(f);
		}

	}
}
