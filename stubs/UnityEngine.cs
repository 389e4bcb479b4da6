// Stand-in for the Unity engine, which cannot be had here: only the members that the game's scripts and the
// example call, each doing its real work, and Engine, the frame loop that the example runs in the engine's place.
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.objects)
				if (o.activeSelf)
					foreach (var c in o.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		internal readonly List<Component> components = new();

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable and stops the
		/// object's coroutines at once; here a routine whose owner is inactive is dropped at the
		/// next frame.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			// Unity calls Awake and OnEnable on a new behaviour inside AddComponent; this stub
			// calls neither, so a script's first call is Start in the next frame.
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b) Engine.behaviours.Add(b);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		/// <summary>The first active object with this tag, or null.</summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);

		/// <summary>Calls the method on each component that has it; inactive objects get no messages.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (activeSelf)
				foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine at once up to its first yield; the frame loop resumes it.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, body = routine };
			if (r.Step()) Engine.routines.Add(r);
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The engine's player loop, run by the example: scenes, frames, coroutines.</summary>
	public static class Engine
	{
		public const float frame = 0.02f;
		/// <summary>The build's scenes by index, and what builds a scene of that name.</summary>
		public static string[] scenes = { };
		public static Action<string> build;
		internal static readonly List<GameObject> objects = new();
		internal static readonly List<MonoBehaviour> behaviours = new();
		internal static readonly List<Routine> routines = new();
		static double time;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			double until;

			public bool Step()
			{
				if (!body.MoveNext()) return false;
				until = time + ((body.Current as WaitForSeconds)?.seconds ?? 0);
				return true;
			}

			public bool Resume() => time + 1e-4 < until || Step();
		}

		public static void Load(string name)
		{
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			Application.loadedLevel = Array.IndexOf(scenes, name);
			build?.Invoke(name);
		}

		/// <summary>Runs that many seconds in frames of 0.02 s.</summary>
		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / frame); n > 0; n--) Frame();
		}

		static void Frame()
		{
			Time.deltaTime = frame * Time.timeScale;
			time += Time.deltaTime;
			for (int i = 0; i < behaviours.Count; i++)
			{
				var b = behaviours[i];
				if (!b.started && b.enabled && b.gameObject.activeSelf) { b.started = true; Call(b, "Start"); }
			}
			for (int i = 0; i < behaviours.Count; i++)
			{
				var b = behaviours[i];
				if (b.started && b.enabled && b.gameObject.activeSelf) Call(b, "Update");
			}
			for (int i = 0; i < routines.Count; i++)
				if (!routines[i].owner.gameObject.activeSelf || !routines[i].Resume()) routines.RemoveAt(i--);
		}

		internal static void Call(object target, string method, params object[] args)
		{
			try
			{
				target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Throw(e.InnerException);
			}
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Application
	{
		/// <summary>
		/// Fixed at Android here; Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor;
		public static int loadedLevel;

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Application.LoadLevel " + name);
			// The scene is swapped inside this call, unlike Unity, where the load completes at the
			// end of the frame; the old objects get no OnDestroy, and a name not in scenes gives
			// loadedLevel -1 instead of Unity's error.
			Engine.Load(name);
		}

		public static void LoadLevel(int index) => LoadLevel(Engine.scenes[index]);
		public static void Quit() => Console.WriteLine("Application.Quit");
		public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL " + url);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory for the process only, unlike Unity's PlayerPrefs, which are saved between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
	}

	public static class Input
	{
		/// <summary>The keys pressed down this frame.</summary>
		public static readonly HashSet<KeyCode> down = new();
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public enum KeyCode { Escape = 27 }
	public enum RuntimePlatform { Android = 11 }
	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }
	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Only prints the clip's name; no sound plays and volumeScale is ignored.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip.name);
	}

	public class Canvas : Behaviour { }
	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 down => new(0, -1, 0);
		public static Vector3 right => new(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new(0, 0, 0, 1);

		public static Quaternion AngleAxis(float degrees, Vector3 axis)
		{
			var a = axis * (1 / axis.magnitude);
			float h = degrees * MathF.PI / 360;
			return new Quaternion(a.x * MathF.Sin(h), a.y * MathF.Sin(h), a.z * MathF.Sin(h), MathF.Cos(h));
		}

		/// <summary>z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler(float x, float y, float z) =>
			AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 forward => rotation * Vector3.forward;

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		public void LookAt(Transform target) => LookAt(target.position);

		/// <summary>Turns +z toward the point, with y up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			if (d.magnitude == 0) return;
			float yaw = MathF.Atan2(d.x, d.z) * 180 / MathF.PI, pitch = -MathF.Asin(d.y / d.magnitude) * 180 / MathF.PI;
			rotation = Quaternion.AngleAxis(yaw, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.right);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	/// <summary>Hands taps to the UI in the engine; here the example makes the taps.</summary>
	public class EventSystem : MonoBehaviour { }
}
