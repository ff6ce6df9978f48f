// Stand-in for the Unity engine: camera, renderers, sprites, text, animator, 2D collider, particles
// and audio. Art is blank: a sprite is only its size.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float orthographicSize = 5f;

		/// <summary>
		/// The first active camera tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() != null)
					{
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// Orthographic: screen (0, 0) is the bottom-left corner of the view; z is the distance in
		/// front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				c.y + (position.y / Screen.height * 2 - 1) * orthographicSize, c.z + position.z);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;

		public virtual Bounds bounds
		{
			get { return new Bounds(Vector3.zero); }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		/// <summary>
		/// As large as the sprite in world units.
		/// </summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
				{
					return base.bounds;
				}
				Rect r = sprite.textureRect;
				return new Bounds(new Vector3(r.width / sprite.pixelsPerUnit, r.height / sprite.pixelsPerUnit, 0));
			}
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect textureRect { get; private set; }
		internal float pixelsPerUnit;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, textureRect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	/// <summary>
	/// A blank texture: nothing is drawn.
	/// </summary>
	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Component
	{
		private Dictionary<string, int> integers = new Dictionary<string, int>();

		public int GetInteger(string name)
		{
			int value;
			integers.TryGetValue(name, out value);
			return value;
		}

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		internal override Component Copy()
		{
			Animator copy = (Animator)base.Copy();
			copy.integers = new Dictionary<string, int>(integers);
			return copy;
		}
	}

	/// <summary>
	/// A box of the given size centred on the object; every collider is a trigger.
	/// </summary>
	public class Collider2D : Component
	{
		public bool enabled = true;
		public Vector2 size = new Vector2(1, 1);

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position;
			Vector3 b = other.transform.position;
			return System.Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && System.Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
		}
	}

	/// <summary>
	/// Plays when its object becomes active; its particles live for duration seconds after a play.
	/// </summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool enableEmission = true;
		private float playedAt;

		public bool IsAlive(bool withChildren)
		{
			if (Time.time < playedAt + duration)
			{
				return true;
			}
			if (withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				{
					if (ps != this && ps.IsAlive(false))
					{
						return true;
					}
				}
			}
			return false;
		}

		public void Play(bool withChildren)
		{
			playedAt = Time.time;
			if (withChildren)
			{
				foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>())
				{
					ps.playedAt = Time.time;
				}
			}
		}

		internal override void OnActivate()
		{
			playedAt = Time.time;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}
}
