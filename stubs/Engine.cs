// Stand-in for the Unity engine's player loop (not Unity API): the driver that the example host and
// the tests share. It loads a scene through the host's loader, runs frames, feeds input and keeps
// what OnGUI drew, the log and the error log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public struct Drawing
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + " '" + text + "' " + rect; }
		}

		internal class Invoke
		{
			public MonoBehaviour target;
			public string method;
			public double due, rate;
		}

		/// <summary>Builds the named scene's objects; set by the host.</summary>
		public static Action<string> Loader;
		/// <summary>Where log and error lines go as they happen; null for none.</summary>
		public static TextWriter Out, Error;
		public static string Scene;
		public static bool Quitted;
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static List<Drawing> Drawn = new List<Drawing>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroys = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static long frame;
		internal static string pendingLevel;
		internal static bool pendingQuit;
		static readonly HashSet<Tuple<Component, Component>> touching = new HashSet<Tuple<Component, Component>>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> messages = new Dictionary<Tuple<Type, string>, MethodInfo>();

		internal static double now { get { return frame / 60.0; } }

		/// <summary>A fresh run: data folder, platform, then the scene and its first frame.</summary>
		public static void Start(string dataPath, string scene, RuntimePlatform platform)
		{
			Unload();
			Log.Clear();
			Errors.Clear();
			frame = 0;
			Quitted = pendingQuit = false;
			pendingLevel = null;
			Input.Reset();
			Application.platform = platform;
			Application.dataPath = Application.persistentDataPath = dataPath;
			PlayerPrefs.values = null;
			Load(scene);
			Frame();
		}

		public static GameObject Prefab(string name)
		{
			return new GameObject(name, true);
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static IEnumerable<T> Live<T>() where T : Component
		{
			return objects.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		public static void Frame()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			List<MonoBehaviour> running = Live<MonoBehaviour>().Where(b => b.started).ToList();
			// Each started behaviour gets exactly one FixedUpdate per frame, just before Update;
			// Unity runs FixedUpdate on its own fixed timestep, zero or more times a frame.
			foreach (MonoBehaviour b in running)
				Send(b, "FixedUpdate");
			Overlaps();
			foreach (MonoBehaviour b in running)
				Send(b, "Update");
			invokes.RemoveAll(i => i.target.destroyed);
			foreach (Invoke i in invokes.Where(i => now >= i.due - 1e-9).ToList())
			{
				i.due += i.rate;
				Send(i.target, i.method);
			}
			foreach (Animator a in Live<Animator>())
				a.Advance();
			Drawn = new List<Drawing>();
			GUI.Begin();
			foreach (MonoBehaviour b in running)
				Send(b, "OnGUI");
			foreach (GameObject o in destroys)
				Remove(o);
			destroys.Clear();
			if (pendingQuit)
			{
				pendingQuit = false;
				foreach (MonoBehaviour b in Live<MonoBehaviour>())
					Send(b, "OnApplicationQuit");
				PlayerPrefs.Write();
				Quitted = true;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
			frame++;
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds * 60); i++)
				Frame();
		}

		/// <summary>Mouse to x, y from the top left, button down one frame and up the next.</summary>
		public static void Click(float x, float y)
		{
			Move(x, y);
			Input.mouseDown = true;
			Frame();
			Input.mouseUp = true;
			Frame();
		}

		public static void Move(float x, float y)
		{
			Input.mouse = new Vector2(x, y);
		}

		public static void Press(KeyCode key)
		{
			Hold(key);
			Release(key);
		}

		public static void Hold(KeyCode key)
		{
			Input.down.Add(key);
			Frame();
		}

		public static void Release(KeyCode key)
		{
			Input.up.Add(key);
			Frame();
		}

		public static void Write(string line)
		{
			Log.Add(line);
			if (Out != null)
				Out.WriteLine(line);
		}

		internal static void Fail(string line)
		{
			Errors.Add(line);
			if (Error != null)
				Error.WriteLine(line);
		}

		/// <summary>Calls a message by name, public or private; an exception is logged and play goes on.</summary>
		internal static void Send(Component target, string message, params object[] args)
		{
			Tuple<Type, string> key = Tuple.Create(target.GetType(), message);
			MethodInfo method;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = key.Item1; method == null && t != typeof(Component); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				messages[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Fail(target.GetType().Name + "." + message + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
		}

		static void SendAll(GameObject target, string message, object arg)
		{
			foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
				Send(b, message, arg);
		}

		static void Overlaps()
		{
			List<Component> boxes = Live<Collider2D>().Cast<Component>().Concat(Live<Collider>()).ToList();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					Component a = boxes[i], b = boxes[j];
					Tuple<Component, Component> pair = Tuple.Create(a, b);
					// Any two overlapping boxes of the same collider type on different objects get
					// an enter message, with no rigidbody, trigger or layer check and no stay or
					// exit message; Unity needs a rigidbody for these, and a trigger collider for
					// OnTriggerEnter.
					if (a.GetType() != b.GetType() || a.gameObject == b.gameObject)
						continue;
					bool overlapping = BoundsOf(a).Overlaps(BoundsOf(b));
					if (!overlapping)
						touching.Remove(pair);
					if (!overlapping || !touching.Add(pair))
						continue;
					if (a is Collider2D)
					{
						SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
					else
					{
						SendAll(a.gameObject, "OnTriggerEnter", b);
						SendAll(b.gameObject, "OnTriggerEnter", a);
					}
				}
		}

		static Bounds BoundsOf(Component box)
		{
			return box is Collider2D ? ((Collider2D)box).bounds : ((Collider)box).bounds;
		}

		/// <summary>Each behaviour gets OnDestroy, then the object leaves the scene.</summary>
		static void Remove(GameObject gameObject)
		{
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>())
				Send(b, "OnDestroy");
			gameObject.destroyed = true;
			foreach (Component c in gameObject.components)
				c.destroyed = true;
			objects.Remove(gameObject);
			touching.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		static void Unload()
		{
			foreach (GameObject o in objects.ToList())
				Remove(o);
			invokes.Clear();
			touching.Clear();
			destroys.Clear();
		}

		static void Load(string scene)
		{
			Unload();
			Scene = scene;
			Write("scene " + scene);
			Loader(scene);
		}

		/// <summary>A live copy of original's object; fields pointing into the original point into the copy.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			Dictionary<object, object> counterparts = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component part in source.components.Skip(1))
			{
				Component made = (Component)Activator.CreateInstance(part.GetType());
				made.gameObject = copy;
				copy.components.Add(made);
				counterparts[part] = made;
			}
			foreach (Component part in source.components)
				for (Type t = part.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(part), counterpart;
						if (value != null && counterparts.TryGetValue(value, out counterpart))
							value = counterpart;
						// Every field is copied by reference, private ones included, so a list or
						// dictionary such as Animator.next is shared between template and clone;
						// Unity's Instantiate copies serialized fields by value and leaves
						// non-serialized ones at their defaults.
						field.SetValue(counterparts[part], value);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component part in copy.components)
				Send(part, "Awake");
			return (Object)counterparts[original];
		}

		/// <summary>Each null public field of a [Serializable] class that is no engine object gets a new instance.</summary>
		internal static void SerializerDefaults(Component component)
		{
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = field.FieldType;
				if (field.GetValue(component) == null && t.IsClass && !t.IsArray && t.IsDefined(typeof(SerializableAttribute), false)
					&& !typeof(Object).IsAssignableFrom(t))
					field.SetValue(component, Activator.CreateInstance(t));
			}
		}
	}
}
