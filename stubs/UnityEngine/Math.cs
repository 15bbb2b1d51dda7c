// Stand-in for the Unity engine, not the engine: the vector and rotation math that the game's
// scripts call; System.Numerics does the rotations.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		/// <summary>
		/// This stub compares each component exactly, while Unity's == treats vectors as equal when
		/// their difference is very small.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return HashCode.Combine (x, y, z); }

		// Lands exactly on the target when it is within one step.
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			if (distance <= maxDistanceDelta || distance == 0)
				return target;
			return current + d * (maxDistanceDelta / distance);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };

		// Turns z degrees about z, then x about x, then y about y.
		public static Quaternion Euler (float x, float y, float z)
		{
			System.Numerics.Quaternion q = System.Numerics.Quaternion.CreateFromYawPitchRoll (y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad);
			return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			System.Numerics.Vector3 r = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (v.x, v.y, v.z), new System.Numerics.Quaternion (q.x, q.y, q.z, q.w));
			return new Vector3 (r.X, r.Y, r.Z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}
}
