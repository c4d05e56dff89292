// Stand-in for UnityEngine's Quaternion: a rotation, with Euler angles in degrees applied z, then x, then y, as Unity does.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		/// <summary>A rotation of angle degrees about axis.</summary>
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			axis.Normalize();
			double half = angle * Mathf.Deg2Rad * 0.5;
			float sin = (float)Math.Sin(half);
			return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, (float)Math.Cos(half));
		}

		/// <summary>Rotates z degrees about the z axis, then x about the x axis, then y about the y axis.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>Euler angles in degrees, each in [0, 360), that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				// Entries of the rotation matrix R = Ry * Rx * Rz that fix the three angles.
				float m12 = 2f * (y * z - w * x);
				float m10 = 2f * (x * y + w * z);
				float m11 = 1f - 2f * (x * x + z * z);
				float m02 = 2f * (x * z + w * y);
				float m22 = 1f - 2f * (x * x + y * y);
				float angleX = (float)Math.Asin(Mathf.Clamp(-m12, -1f, 1f));
				float angleY;
				float angleZ;
				if (Math.Abs(m12) < 0.9999f)
				{
					angleY = (float)Math.Atan2(m02, m22);
					angleZ = (float)Math.Atan2(m10, m11);
				}
				else
				{
					// Looking straight up or down: y and z turn about the same axis, so z is taken as 0.
					float m00 = 1f - 2f * (y * y + z * z);
					float m20 = 2f * (x * z - w * y);
					angleY = (float)Math.Atan2(-m20, m00);
					angleZ = 0f;
				}
				return new Vector3(wrapDegrees(angleX * Mathf.Rad2Deg), wrapDegrees(angleY * Mathf.Rad2Deg), wrapDegrees(angleZ * Mathf.Rad2Deg));
			}
			set
			{
				this = Euler(value);
			}
		}

		private static float wrapDegrees(float angle)
		{
			angle %= 360f;
			// Also turns -0 into 0.
			if (angle <= 0f)
			{
				angle += 360f;
			}
			return angle >= 360f ? 0f : angle;
		}

		/// <summary>The rotation whose forward (z) axis is forward and whose up (y) axis lies toward up.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 axisZ = forward.normalized;
			if (axisZ == Vector3.zero)
			{
				return identity;
			}
			Vector3 axisX = Vector3.Cross(up, axisZ).normalized;
			if (axisX == Vector3.zero)
			{
				// Forward is along up: keep x as the world's right.
				axisX = Vector3.right;
			}
			Vector3 axisY = Vector3.Cross(axisZ, axisX);
			return fromAxes(axisX, axisY, axisZ);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		/// <summary>The rotation whose matrix has the three given axes as its columns.</summary>
		private static Quaternion fromAxes(Vector3 ax, Vector3 ay, Vector3 az)
		{
			float trace = ax.x + ay.y + az.z;
			Quaternion q;
			if (trace > 0f)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				q = new Quaternion((ay.z - az.y) / s, (az.x - ax.z) / s, (ax.y - ay.x) / s, 0.25f * s);
			}
			else if (ax.x > ay.y && ax.x > az.z)
			{
				float s = (float)Math.Sqrt(1f + ax.x - ay.y - az.z) * 2f;
				q = new Quaternion(0.25f * s, (ay.x + ax.y) / s, (az.x + ax.z) / s, (ay.z - az.y) / s);
			}
			else if (ay.y > az.z)
			{
				float s = (float)Math.Sqrt(1f + ay.y - ax.x - az.z) * 2f;
				q = new Quaternion((ay.x + ax.y) / s, 0.25f * s, (az.y + ay.z) / s, (az.x - ax.z) / s);
			}
			else
			{
				float s = (float)Math.Sqrt(1f + az.z - ax.x - ay.y) * 2f;
				q = new Quaternion((az.x + ax.z) / s, (az.y + ay.z) / s, 0.25f * s, (ax.y - ay.x) / s);
			}
			return normalize(q);
		}

		private static Quaternion normalize(Quaternion q)
		{
			float length = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
		}

		public static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>The angle in degrees between two rotations.</summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return dot > 1f - 1e-6f ? 0f : (float)Math.Acos(dot) * 2f * Mathf.Rad2Deg;
		}

		/// <summary>Spherical blend from a to b along the shorter arc, t clamped to [0, 1].</summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = Dot(a, b);
			if (dot < 0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float weightA;
			float weightB;
			if (dot > 0.9995f)
			{
				weightA = 1f - t;
				weightB = t;
			}
			else
			{
				double theta = Math.Acos(dot);
				double sinTheta = Math.Sin(theta);
				weightA = (float)(Math.Sin((1 - t) * theta) / sinTheta);
				weightB = (float)(Math.Sin(t * theta) / sinTheta);
			}
			return normalize(new Quaternion(a.x * weightA + b.x * weightB, a.y * weightA + b.y * weightB, a.z * weightA + b.z * weightB, a.w * weightA + b.w * weightB));
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			return new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
		}

		/// <summary>The rotation rhs followed by lhs.</summary>
		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		/// <summary>The point rotated by rotation.</summary>
		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = Vector3.Cross(axis, point) * 2f;
			return point + t * rotation.w + Vector3.Cross(axis, t);
		}
	}
}
