// Stand-in for Unity's maths types (Vector2, Vector3, Quaternion, Color, Mathf, Random):
// Unity does not run here; System.Numerics does the rotations.
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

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

		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 one = new Vector3(1, 1, 1);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public static readonly Vector3 down = new Vector3(0, -1, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);
		public static readonly Vector3 right = new Vector3(1, 0, 0);

		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }
		public float magnitude { get { return (float)System.Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		internal Numerics.Vector3 ToNumerics() { return new Numerics.Vector3(x, y, z); }

		public override string ToString()
		{
			return System.FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
		}
	}

	public struct Quaternion
	{
		private Numerics.Quaternion m_value;

		private Quaternion(Numerics.Quaternion value)
		{
			m_value = value;
		}

		public static Quaternion identity { get { return new Quaternion(Numerics.Quaternion.Identity); } }

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion(Numerics.Quaternion.Lerp(a.m_value, b.m_value, Mathf.Clamp01(t)));
		}

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// CreateWorld looks down -Z, Unity down +Z.
			return new Quaternion(Numerics.Quaternion.CreateFromRotationMatrix(Numerics.Matrix4x4.CreateWorld(
				Numerics.Vector3.Zero, -forward.ToNumerics(), upwards.ToNumerics())));
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 v = Numerics.Vector3.Transform(point.ToNumerics(), rotation.m_value);
			return new Vector3(v.X, v.Y, v.Z);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1.0f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static readonly Color white = new Color(1, 1, 1);
		public static readonly Color green = new Color(0, 1, 0);
		public static readonly Color magenta = new Color(1, 0, 1);
	}

	public static class ColorUtility
	{
		public static string ToHtmlStringRGB(Color color)
		{
			return Channel(color.r) + Channel(color.g) + Channel(color.b);
		}

		private static string Channel(float value)
		{
			return ((int)System.Math.Round(Mathf.Clamp01(value) * 255.0f)).ToString("X2");
		}
	}

	public static class Mathf
	{
		public const float Epsilon = float.Epsilon;

		public static float Clamp01(float value)
		{
			return System.Math.Clamp(value, 0.0f, 1.0f);
		}
	}

	public static class Random
	{
		private static System.Random s_random = new System.Random();

		public static float value { get { return (float)s_random.NextDouble(); } }

		public static int Range(int minInclusive, int maxExclusive)
		{
			return s_random.Next(minInclusive, maxExclusive);
		}

		public static void InitState(int seed)
		{
			s_random = new System.Random(seed);
		}
	}
}
