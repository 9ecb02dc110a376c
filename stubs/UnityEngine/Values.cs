// Stand-in for the Unity engine (UnityEngine): the value types and enums the scripts use.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		/// <summary>
		/// Any index besides 0 and 1 reads z and there is no setter, unlike Unity, which throws for
		/// an index outside 0 to 2 and allows setting.
		/// </summary>
		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static float Magnitude(Vector3 vector) => vector.magnitude;

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1, 1);
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		static byte Byte(float value) => (byte)Math.Round(Math.Clamp(value, 0, 1) * 255);
		public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public float distance;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum Space { Self, World }

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
