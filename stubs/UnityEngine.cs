// Stand-in for the Unity engine (UnityEngine), which is not on these machines: only the members the
// menu scripts call, plus Engine, the little a host needs to start objects and run frames. What a
// device or service would do (open a URL, quit, load a scene, play a sound or an animation) is
// written to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				gameObject.destroyed = true;
				Engine.objects.Remove(gameObject);
			}
		}

		// No scene is ever unloaded here (LoadLevel only logs), so every object already survives.
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		bool active = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Awake runs on each behaviour of this object and its active children that wakes for the first time.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy)
			{
				Wake();
			}
		}

		void Wake()
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Wake();
			}
			foreach (Transform child in transform.children.ToList())
			{
				if (child.gameObject.active)
				{
					child.gameObject.Wake();
				}
			}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour && activeInHierarchy)
			{
				(component as MonoBehaviour).Wake();
			}
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(child => child.gameObject.name == name);
		}
	}

	/// <summary>
	/// Every object's transform is one, as on a UI canvas.
	/// </summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Call("Awake");
			}
		}

		internal void Call(string methodName)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		/// <summary>
		/// The first step runs at once; the rest resume in later frames, as Engine.Frame says.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Step(new Engine.Routine { owner = this, steps = routine });
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(Invoking(methodName, time));
		}

		IEnumerator Invoking(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects, the frame loop, the log and a restart.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static TextWriter log = Console.Out;
		public static float time;
		public static bool quit;
		internal static KeyCode keyDown;
		static KeyCode keyPressed;
		static int frame;
		static readonly List<Routine> routines = new List<Routine>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public int frame;
			public float time;
		}

		internal static void Step(Routine routine)
		{
			routines.Remove(routine);
			if (routine.steps.MoveNext())
			{
				WaitForSeconds wait = routine.steps.Current as WaitForSeconds;
				routine.frame = frame + 1;
				routine.time = wait == null ? 0 : time + wait.seconds;
				routines.Add(routine);
			}
		}

		/// <summary>
		/// The key is down for the next frame only.
		/// </summary>
		public static void Press(KeyCode key)
		{
			keyPressed = key;
		}

		/// <summary>
		/// One frame: Start for behaviours that have not started, Update for all, then the
		/// coroutines that are due; those of an inactive object end.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			keyDown = keyPressed;
			keyPressed = KeyCode.None;
			List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy)
				.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awake).ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started).ToList())
			{
				behaviour.started = true;
				behaviour.Call("Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.gameObject.activeInHierarchy)
				{
					behaviour.Call("Update");
				}
			}
			foreach (Routine routine in routines.ToList())
			{
				if (!routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (frame >= routine.frame && time >= routine.time)
				{
					Step(routine);
				}
			}
			keyDown = KeyCode.None;
		}

		public static void Run(float seconds)
		{
			for (float end = time + seconds; time < end;)
			{
				Frame();
			}
		}

		/// <summary>
		/// The first component of that type name in the scene, or null.
		/// </summary>
		public static Component Find(string typeName)
		{
			return objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == typeName);
		}

		/// <summary>
		/// Starts afresh, as a new run of the game would: no objects, and the saved values read again.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			time = 0;
			quit = false;
			PlayerPrefs.values = null;
			BE.BESetting.Gold = BE.BESetting.Load();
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

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x, dy = target.y - current.y;
			float distance = (float)Math.Sqrt(dx * dx + dy * dy);
			if (distance <= maxDistanceDelta)
			{
				return target;
			}
			return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:0.##}, {y:0.##})");
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	/// <summary>
	/// A blank placeholder: the art is not here.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// A blank placeholder: the sound is not here.
	/// </summary>
	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("Sound: " + clip.name);
		}
	}

	public class Animation : Component
	{
		public void Play()
		{
			Debug.Log("Animation: " + gameObject.name);
		}
	}

	public class Camera : Component
	{
		public static Camera main;
		public float aspect = 16f / 9;

		public Camera()
		{
			main = this;
		}
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;

		public static void OpenURL(string url)
		{
			Debug.Log("Open URL: " + url);
		}

		public static void Quit()
		{
			Engine.quit = true;
			Debug.Log("Quit");
		}

		public static void LoadLevel(string name)
		{
			Debug.Log("Load scene: " + name);
		}
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return key == Engine.keyDown;
		}
	}

	public static class Time
	{
		/// <summary>
		/// A fixed frame time, 32 frames a second, that sums without rounding.
		/// </summary>
		public static float deltaTime { get { return 1f / 32; } }
	}

	/// <summary>
	/// Kept in a plain file, a key and its value a line, written at each change so that a restart keeps them.
	/// </summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t'))
						.ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return int.Parse(GetString(key, defaultValue.ToString()));
		}

		public static void SetInt(string key, int value)
		{
			SetString(key, value.ToString());
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.log.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Engine.log.WriteLine("Error: " + message);
		}
	}

	/// <summary>
	/// Fetches at once: file:// from disk, http(s) over the network; a failure leaves text empty.
	/// </summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public readonly string text = "";

		public WWW(string url)
		{
			try
			{
				Uri uri = new Uri(url);
				text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : client.GetStringAsync(uri).Result;
			}
			catch (Exception e)
			{
				Debug.Log("WWW " + url + ": " + e.GetBaseException().Message);
			}
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}
}
