// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name;

		/// <summary>
		/// Clones the whole hierarchy of a game object; references inside it point at the copies.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which also clones a component's object and returns the copied
			// component, this stub casts to GameObject, so passing a component throws an
			// InvalidCastException.
			return Engine.Clone((GameObject)original, position, rotation);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		/// <summary>
		/// The object goes at the end of the frame in which the delay runs out.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			GameObject go = obj as GameObject;
			// Only game objects are handled: a component passed here is ignored, unlike Unity,
			// which removes it. Of several calls, the earliest time wins.
			if (go != null && Time.time + t < go.destroyAt)
			{
				go.destroyAt = Time.time + t;
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects)
			{
				// Only the first component of type T on each object is found, unlike Unity, which
				// returns every one.
				T c = go.GetComponent<T>();
				if (go.activeInHierarchy && c != null)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// A destroyed object compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> components = new List<Component>();
		internal float destroyAt = float.PositiveInfinity;

		public GameObject(string name)
		{
			this.name = name;
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// False from the frame in which Destroy's delay runs out, for this object or a parent.
		/// </summary>
		internal bool alive
		{
			get { return destroyAt > Time.time && (transform.parent == null || transform.parent.gameObject.alive); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
			{
				Engine.ActiveChanged(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			if (activeInHierarchy)
			{
				c.OnActivate();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null);
		}

		internal void Send(string methodName, object arg)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null)
				{
					Engine.Send(behaviour, methodName, arg);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// This object and its children, active ones only.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in t.gameObject.components)
			{
				if (c is T)
				{
					found.Add((T)c);
				}
			}
			foreach (Transform child in t.children)
			{
				Collect(child, found);
			}
		}

		internal virtual void OnActivate()
		{
		}

		internal virtual void OnDeactivate()
		{
		}

		internal virtual Component Copy()
		{
			return (Component)MemberwiseClone();
		}
	}

	/// <summary>
	/// Positions are kept in world space; children move with their parent. Rotation is kept as
	/// euler angles.
	/// </summary>
	public sealed class Transform : Component
	{
		private Vector3 _position;
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 eulerAngles { get; set; }

		public Quaternion rotation
		{
			get { return new Quaternion(eulerAngles); }
			set { eulerAngles = value.euler; }
		}

		public Vector3 position
		{
			get { return _position; }
			set { Move(value - _position); }
		}

		void Move(Vector3 delta)
		{
			_position += delta;
			foreach (Transform child in children)
			{
				child.Move(delta);
			}
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (!ReferenceEquals(_parent, null))
				{
					_parent.children.Remove(this);
				}
				_parent = value;
				if (!ReferenceEquals(value, null))
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public void Rotate(Vector3 eulers)
		{
			// The angles are added component by component, unlike Unity, which composes rotations.
			// The two give the same result only for turns about a single axis.
			eulerAngles += eulers;
		}

		/// <summary>
		/// Turns the position about the axis through point by angle degrees, and the rotation with it.
		/// </summary>
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector3 k = axis * (1f / (float)System.Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
			Vector3 v = position - point;
			float rad = angle * (float)System.Math.PI / 180f;
			float cos = (float)System.Math.Cos(rad);
			float sin = (float)System.Math.Sin(rad);
			Vector3 cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
			float dot = k.x * v.x + k.y * v.y + k.z * v.z;
			position = point + v * cos + cross * sin + k * (dot * (1 - cos));
			// The position turns as in Unity, but the axis times the angle is added to the euler
			// angles instead of composing rotations.
			eulerAngles += k * angle;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		internal bool isActive
		{
			get { return !destroyed && gameObject.activeInHierarchy; }
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Send(this, methodName, null));
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		internal override void OnActivate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake", null);
			}
			Engine.Send(this, "OnEnable", null);
		}

		internal override void OnDeactivate()
		{
			Engine.StopCoroutines(this);
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}
}
