// Stand-in for the game engine's vectors, rotations and rectangles: only what src/ and the start call.
using System;
using System.Globalization;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return Numerics.Vector2.Distance(new Numerics.Vector2(a.x, a.y), new Numerics.Vector2(b.x, b.y));
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 down = new Vector3(0f, -1f, 0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z)
		{
		}

		internal Numerics.Vector3 v { get { return new Numerics.Vector3(x, y, z); } }

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.v * d);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		internal Numerics.Quaternion q;
		public static Quaternion identity = new Quaternion(Numerics.Quaternion.Identity);

		internal Quaternion(Numerics.Quaternion q)
		{
			this.q = q;
		}

		// Rotates about Z, then X, then Y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			float toRadians = MathF.PI / 180f;
			return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * toRadians, x * toRadians, z * toRadians));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.q * b.q);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3}, {3:F3})", q.X, q.Y, q.Z, q.W);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}
	}
}
