// Stand-in for the Unity engine: vectors, rotations, rectangles and bounds.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Quaternion, whose public constructor takes four components, this one is
	/// internal and takes euler angles in degrees.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	/// <summary>
	/// Kept as euler angles in degrees.
	/// </summary>
	public struct Quaternion
	{
		internal Vector3 euler;

		internal Quaternion(Vector3 euler)
		{
			this.euler = euler;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(Vector3.zero); }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size
		{
			get { return new Vector2(width, height); }
		}

		public Vector2 position
		{
			get { return new Vector2(x, y); }
			set
			{
				x = value.x;
				y = value.y;
			}
		}
	}

	/// <summary>
	/// Only the size is kept; nothing reads where the box stands.
	/// </summary>
	public struct Bounds
	{
		public Vector3 size;

		public Bounds(Vector3 size)
		{
			this.size = size;
		}
	}
}
