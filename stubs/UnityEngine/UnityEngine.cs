// Stand-in for the Unity engine: its objects, components, maths, time, input and a frame loop for the host; it renders, simulates and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		bool destroyed;

		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destroys the object at once here, unlike Unity, which delays destruction until after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			Component component = o as Component;
			if (component != null)
			{
				if (component.gameObject.activeInHierarchy)
				{
					component.Send("OnDisable");
				}
				component.Send("OnDestroy");
				component.gameObject.components.Remove(component);
			}
			else
			{
				GameObject gameObject = (GameObject)o;
				foreach (Transform child in gameObject.transform.children.ToArray())
				{
					Destroy(child.gameObject);
				}
				foreach (Component each in gameObject.components.ToArray())
				{
					Destroy(each);
				}
				GameObject.all.Remove(gameObject);
			}
			o.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			components.Add(transform = new Transform { gameObject = this });
			all.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public static GameObject Find(string name)
		{
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (activeInHierarchy != was)
			{
				Activate(value);
			}
		}

		void Activate(bool on)
		{
			foreach (Component component in components.ToArray())
			{
				Wake(component, on);
			}
			foreach (Transform child in transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					child.gameObject.Activate(on);
				}
			}
		}

		static void Wake(Component component, bool on)
		{
			Behaviour behaviour = component as Behaviour;
			if (behaviour == null)
			{
				return;
			}
			if (on && !behaviour.awoken)
			{
				behaviour.awoken = true;
				behaviour.Send("Awake");
			}
			if (behaviour.enabled)
			{
				behaviour.Send(on ? "OnEnable" : "OnDisable");
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			if (activeInHierarchy)
			{
				Wake(component, true);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// This stub also returns components on inactive children, unlike Unity's parameterless
		/// form, which looks only at active objects.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (found == null)
				{
					found = child.gameObject.GetComponentInChildren<T>();
				}
			}
			return found;
		}

		/// <summary>
		/// A message that no component handles is silently ignored here, whereas Unity's default
		/// requires a receiver and logs an error.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach (Component component in components.ToArray())
			{
				component.Send(method, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void Send(string method, params object[] args)
		{
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Array.ConvertAll(args, a => a.GetType()), null);
				if (found != null)
				{
					found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
					return;
				}
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public string method;
			public IEnumerator steps;
			public float at;
			public float rate;
		}

		List<Routine> routines = new List<Routine>();
		bool started;

		public void Invoke(string method, float delay)
		{
			InvokeRepeating(method, delay, 0);
		}

		public void InvokeRepeating(string method, float delay, float rate)
		{
			routines.Add(new Routine { method = method, at = Time.time + delay, rate = rate });
		}

		public void CancelInvoke(string method)
		{
			routines.RemoveAll(r => r.method == method);
		}

		public void StartCoroutine(IEnumerator steps)
		{
			Routine routine = new Routine { steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		void Step(Routine routine)
		{
			if (routine.steps == null)
			{
				routine.at += routine.rate;
				if (routine.rate <= 0)
				{
					routines.Remove(routine);
				}
				Send(routine.method);
			}
			else if (routine.steps.MoveNext())
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.at = Time.time + (wait != null ? wait.seconds : Time.deltaTime);
			}
			else
			{
				routines.Remove(routine);
			}
		}

		bool Runs()
		{
			return this && enabled && gameObject.activeInHierarchy;
		}

		internal static void Frame()
		{
			List<MonoBehaviour> live = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => b.Runs() && !b.started))
			{
				behaviour.started = true;
				behaviour.Send("Start");
			}
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame here whenever timeScale is above zero, unlike
				// Unity, which runs it once for each elapsed fixed timestep.
				live.ForEach(b => { if (b.Runs()) b.Send("FixedUpdate"); });
			}
			live.ForEach(b => { if (b.Runs()) b.Send("Update"); });
			foreach (MonoBehaviour behaviour in live)
			{
				foreach (Routine routine in behaviour.routines.ToArray())
				{
					if (behaviour.Runs() && behaviour.routines.Contains(routine) && routine.at <= Time.time + 0.001f)
					{
						behaviour.Step(routine);
					}
				}
			}
			live.ForEach(b => { if (b.Runs()) b.Send("LateUpdate"); });
		}
	}

	public static class Engine
	{
		public static void NewScene()
		{
			GameObject.all.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Time.deltaTime = 0.02f * Time.timeScale;
				Time.time += Time.deltaTime;
				MonoBehaviour.Frame();
			}
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// This is a plain stored field that ignores parents, unlike Unity's position, which is the
		/// world position derived from the hierarchy.
		/// </summary>
		public Vector3 position;
		public Vector3 localEulerAngles;

		public Transform parent
		{
			get { return parentTransform; }
			// Setting null throws in this stub, whereas Unity detaches the object to the scene
			// root.
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				value.children.Add(this);
			}
		}

		public Quaternion localRotation
		{
			set { localEulerAngles = value.eulerAngles; }
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(x, y, z) };
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red = new Color(1, 0, 0), yellow = new Color(1, 0.92f, 0.016f), green = new Color(0, 1, 0), white = new Color(1, 1, 1);

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			a = 1;
		}

		public override string ToString()
		{
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Floor(float f)
		{
			return (float)Math.Floor(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
	}

	public enum DeviceOrientation
	{
		Unknown
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		/// <summary>
		/// Only logs the clip name in this stub; Unity plays the sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("AudioSource " + name + " plays " + clip.name);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
