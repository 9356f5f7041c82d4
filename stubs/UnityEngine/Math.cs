// Stand-in for the Unity engine (UnityEngine): vectors, rotations, colours and the transform.
using System;
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine
{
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		internal float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static bool operator ==(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f;
		}

		public static bool operator !=(Vector3 a, Vector3 b)
		{
			return !(a == b);
		}
	}

	public struct Vector2
	{
		internal float x;
		internal float y;

		public static Vector2 zero { get { return new Vector2(); } }

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}
	}

	public struct Quaternion
	{
		internal float x;
		internal float y;
		internal float z;
		internal float w;

		Quaternion(Num.Quaternion q)
		{
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		Num.Quaternion Numeric
		{
			get { return new Num.Quaternion(x, y, z, w); }
		}

		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

		// Unity's order: z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)(Math.PI / 180);
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}

		internal static Quaternion Euler(Vector3 e)
		{
			return Euler(e.x, e.y, e.z);
		}

		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 f = this * Vector3.forward;
				Vector3 u = this * Vector3.up;
				Vector3 r = this * new Vector3(1, 0, 0);
				const double deg = 180 / Math.PI;
				double ex = Math.Asin(Math.Clamp(-f.y, -1, 1)) * deg;
				double ey = Math.Atan2(f.x, f.z) * deg;
				double ez = Math.Atan2(r.y, u.y) * deg;
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap(double angle)
		{
			double a = angle % 360;
			if (a < 0)
				a += 360;
			if (a > 359.9999)
				a = 0;
			return (float)a;
		}

		internal static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(Num.Quaternion.Inverse(q.Numeric));
		}

		internal static Quaternion Multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(Num.Quaternion.Multiply(a.Numeric, b.Numeric));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Num.Vector3 r = Num.Vector3.Transform(new Num.Vector3(v.x, v.y, v.z), q.Numeric);
			return new Vector3(r.X, r.Y, r.Z);
		}

		public static bool operator ==(Quaternion a, Quaternion b)
		{
			return Num.Quaternion.Dot(a.Numeric, b.Numeric) > 0.999999f;
		}

		public static bool operator !=(Quaternion a, Quaternion b)
		{
			return !(a == b);
		}
	}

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

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			return a + DeltaAngle(a, b) * Math.Clamp(t, 0, 1);
		}

		internal static float DeltaAngle(float current, float target)
		{
			float delta = (target - current) % 360;
			if (delta < 0)
				delta += 360;
			if (delta > 180)
				delta -= 360;
			return delta;
		}
	}

	public enum Space
	{
		World,
		Self
	}

	// Parenting carries translation only: a child's position follows its parent's.
	public class Transform : Component
	{
		Vector3 mv_localPosition;
		Vector3 mv_localScale = Vector3.one;
		Quaternion mq_rotation = Quaternion.identity;
		Transform mt_parent;
		internal List<Transform> ml_children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return mv_localPosition; }
			set { mv_localPosition = value; }
		}

		public Vector3 position
		{
			// A parent's scale does not stretch the child's offset here, as it does in Unity.
			get { return mt_parent == null ? mv_localPosition : mt_parent.position + mt_parent.rotation * mv_localPosition; }
			set { mv_localPosition = mt_parent == null ? value : Quaternion.Inverse(mt_parent.rotation) * (value - mt_parent.position); }
		}

		public Vector3 localScale
		{
			get { return mv_localScale; }
			set { mv_localScale = value; }
		}

		/// <summary>
		/// This is the object's own rotation: a parent's rotation is not added in, whereas Unity's
		/// rotation is the world rotation including the parent's.
		/// </summary>
		public Quaternion rotation
		{
			get { return mq_rotation; }
			set { mq_rotation = value; }
		}

		public Vector3 eulerAngles
		{
			get { return mq_rotation.eulerAngles; }
			set { mq_rotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return mq_rotation * Vector3.forward; }
		}

		public Transform parent
		{
			get { return mt_parent; }
			set
			{
				Vector3 world = position;
				if (mt_parent != null)
					mt_parent.ml_children.Remove(this);
				mt_parent = value;
				if (value != null)
					value.ml_children.Add(this);
				position = world;
			}
		}

		public Transform root
		{
			get { return mt_parent == null ? this : mt_parent.root; }
		}

		public Transform GetChild(int index)
		{
			return ml_children[index];
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : mq_rotation * translation);
		}

		public void Rotate(Vector3 eulers)
		{
			mq_rotation = Quaternion.Multiply(mq_rotation, Quaternion.Euler(eulers));
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			const double deg = 180 / Math.PI;
			float ex = (float)(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * deg);
			float ey = (float)(Math.Atan2(d.x, d.z) * deg);
			mq_rotation = Quaternion.Euler(ex, ey, 0);
		}
	}
}
