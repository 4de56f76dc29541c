// Stand-in for Unity's math types (UnityEngine): only what the game's scripts and the example call, written from Unity's documented behaviour.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y);

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		/// <summary>
		/// Equality is exact in this stub, unlike Unity, whose == treats vectors closer than about
		/// 1e-5 as equal: (0, 0) == (0, 0.000001) is false here but true in Unity.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override bool Equals(object other) => other is Vector2 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ")";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0f; }

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public float magnitude => (float)Math.Sqrt((double)x * x + (double)y * y + (double)z * z);
		public float sqrMagnitude => x * x + y * y + z * z;
		public Vector3 normalized => Normalize(this);

		public static Vector3 Normalize(Vector3 v)
		{
			float m = v.magnitude;
			return m > 1e-5f ? v / m : zero;
		}

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		public static float Angle(Vector3 from, Vector3 to)
		{
			double denom = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
			if (denom < 1e-15) return 0f;
			double c = Math.Clamp(((double)from.x * to.x + (double)from.y * to.y + (double)from.z * to.z) / denom, -1.0, 1.0);
			return (float)(Math.Acos(c) * 180.0 / Math.PI);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		/// <summary>
		/// As with Vector2, equality is exact here, while Unity's Vector3 == counts vectors whose
		/// difference is shorter than about 1e-5 as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => "(" + x.ToString("F1", CultureInfo.InvariantCulture) + ", " + y.ToString("F1", CultureInfo.InvariantCulture) + ", " + z.ToString("F1", CultureInfo.InvariantCulture) + ")";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v' = v + 2w(q x v) + 2 q x (q x v)
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity silently in this stub; Unity also returns identity but
			// logs that the look rotation viewing vector is zero.
			if (f == Vector3.zero) return identity;
			Vector3 r = Vector3.Cross(upwards, f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(new Vector3(0f, 0f, -1f), f).normalized;
			if (r == Vector3.zero) r = Vector3.Cross(Vector3.up, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			// rotation matrix with columns r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float trace = m00 + m11 + m22;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			}
			else if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			}
			else if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
				q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return q;
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public float xMin => x;
		public float xMax => x + width;
		public float yMin => y;
		public float yMax => y + height;

		public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		public bool Contains(Vector3 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color black => new Color(0f, 0f, 0f, 1f);

		/// <summary>
		/// Colours compare exactly here, while Unity compares them with the same small tolerance as
		/// its vectors.
		/// </summary>
		public static bool operator ==(Color c, Color d) => c.r == d.r && c.g == d.g && c.b == d.b && c.a == d.a;
		public static bool operator !=(Color c, Color d) => !(c == d);

		public override bool Equals(object other) => other is Color c && this == c;
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => "RGBA(" + r.ToString("F3", CultureInfo.InvariantCulture) + ", " + g.ToString("F3", CultureInfo.InvariantCulture) + ", " + b.ToString("F3", CultureInfo.InvariantCulture) + ", " + a.ToString("F3", CultureInfo.InvariantCulture) + ")";
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI * 2f / 360f;
		public const float Rad2Deg = 1f / Deg2Rad;

		public static float Abs(float f) => Math.Abs(f);
		public static int Abs(int value) => Math.Abs(value);
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Max(float a, float b) => a > b ? a : b;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Round(float f) => (float)Math.Round(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) =>
			SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);

		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
		{
			// critically damped spring, approximating exp(-omega*dt) by a polynomial
			smoothTime = Max(0.0001f, smoothTime);
			float omega = 2f / smoothTime;
			float x = omega * deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float originalTo = target;
			float maxChange = maxSpeed * smoothTime;
			change = Clamp(change, -maxChange, maxChange);
			target = current - change;
			float temp = (currentVelocity + omega * change) * deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			float output = target + (change + temp) * exp;
			if ((originalTo - current > 0f) == (output > originalTo))
			{
				output = originalTo;
				currentVelocity = (output - originalTo) / deltaTime;
			}
			return output;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		static int currentSeed;

		public static int seed
		{
			get => currentSeed;
			set { currentSeed = value; rng = new System.Random(value); }
		}

		public static float value => rng.Next(0, 16777217) / 16777216f;

		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
	}
}
