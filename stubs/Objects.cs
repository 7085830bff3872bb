// Stand-in for the Unity engine (UnityEngine): objects, game objects and the components the scripts
// use. A prefab is a GameObject kept out of play; Instantiate makes a live clone of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}

		/// <summary>Carried out at the end of the frame; the scripts destroy whole game objects.</summary>
		public static void Destroy(Object obj)
		{
			// Only game objects can be destroyed here: a component or asset throws
			// InvalidCastException, whereas Unity's Destroy also removes a single component or an
			// asset.
			Engine.destroys.Add((GameObject)obj);
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly bool prefab;

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool prefab)
		{
			this.name = name;
			this.prefab = prefab;
			components.Add(new Transform { gameObject = this });
			if (!prefab)
				Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }

		/// <summary>Fills null [Serializable] fields as Unity's serializer does, then calls Awake.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.SerializerDefaults(component);
			if (!prefab)
				Engine.Send(component, "Awake");
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
		public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
		public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }
		public Collider2D collider2D { get { return GetComponent(typeof(Collider2D)) as Collider2D; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Engine.now + time, rate = repeatRate });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Transform root { get { return this; } }

		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
		{
			rotation = Quaternion.Euler(xAngle, yAngle, zAngle) * rotation;
		}
	}

	public enum Space { World }

	/// <summary>size stands for the sprite's extent in world units.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = new Vector3(1, 1, 0);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
		public bool isVisible { get { return enabled && Camera.allCameras.Any(c => c.Sees(bounds)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	/// <summary>A box the size the scene gives, centred on the transform.</summary>
	public class Collider2D : Component
	{
		public Vector3 size = new Vector3(1, 1, 0);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	/// <summary>Orthographic only; the view is centred on the transform.</summary>
	public class Camera : Component
	{
		public float orthographicSize = 5;
		float? _aspect;
		public float aspect { get { return _aspect ?? (float)Screen.width / Screen.height; } set { _aspect = value; } }

		/// <summary>
		/// Found by the object name "Main Camera"; Unity's Camera.main finds the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { GameObject o = GameObject.Find("Main Camera"); return o == null ? null : o.GetComponent(typeof(Camera)) as Camera; } }
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras { get { return Engine.Live<Camera>().ToArray(); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return ToView(p, Screen.width, Screen.height);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x - w + v.x * 2 * w, c.y - h + v.y * 2 * h, c.z + v.z);
		}

		Vector3 ToView(Vector3 p, float width, float height)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3((p.x - c.x + w) / (2 * w) * width, (p.y - c.y + h) / (2 * h) * height, p.z - c.z);
		}

		internal bool Sees(Bounds b)
		{
			Vector3 c = transform.position;
			return new Bounds(new Vector3(c.x, c.y), new Vector3(2 * orthographicSize * aspect, 2 * orthographicSize)).Overlaps(b);
		}
	}

	/// <summary>
	/// One layer, clips length seconds long (1 unless set); next (when state A's clip ends, go to state
	/// B) stands for the controller asset.
	/// </summary>
	public class Animator : Component
	{
		public float speed = 1, length = 1;
		public string state = "";
		public float normalizedTime;
		public Dictionary<string, string> next = new Dictionary<string, string>();

		public void Play(string stateName, int layer, float time)
		{
			state = stateName;
			normalizedTime = time;
		}

		public void Play(int stateNameHash)
		{
			// The hash is ignored and the state is kept, and only its time restarts; Unity's Play
			// switches to the state with that hash.
			normalizedTime = 0;
		}

		public void CrossFade(string stateName, float transitionDuration)
		{
			// Switches at once with no blend, unlike Unity, which fades over transitionDuration.
			Play(stateName, 0, 0);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { name = state, normalizedTime = normalizedTime };
		}

		internal void Advance()
		{
			normalizedTime += Time.deltaTime * speed / length;
			string following;
			if (normalizedTime >= 1 && next.TryGetValue(state, out following))
				Play(following, 0, 0);
		}
	}

	public struct AnimatorStateInfo
	{
		internal string name;
		public float normalizedTime;
		public bool IsName(string stateName) { return name == stateName; }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	/// <summary>Keeps time as game time passes; nothing is heard.</summary>
	public class AudioSource : Component
	{
		public float volume = 1;
		AudioClip _clip;
		float _position;
		double? _since;

		public AudioClip clip { get { return _clip; } set { _clip = value; _position = 0; _since = null; } }

		public float time
		{
			get { return _since == null || _clip == null ? _position : Math.Min(_clip.length, _position + (float)(Engine.now - _since.Value)); }
			set { _position = value; if (_since != null) _since = Engine.now; }
		}

		public bool isPlaying { get { return _since != null && _clip != null && time < _clip.length; } }

		/// <summary>From the current time; a clip that has ended starts again.</summary>
		public void Play()
		{
			float at = time;
			_position = _clip != null && at >= _clip.length ? 0 : at;
			_since = Engine.now;
		}

		public void Play(ulong delay)
		{
			// The delay is ignored and play starts at once; Unity waits the given number of
			// samples.
			Play();
		}

		/// <summary>
		/// Does nothing here, so time and isPlaying are unchanged; Unity plays the given clip once
		/// without replacing clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored, and SetPixel and Apply store nothing, unlike Unity's
		/// textures, which keep their pixels.
		/// </summary>
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Sprite : Object { }

	public class Font : Object { }

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
