// Plain stand-in for the Unity engine: the members the scripts call, and the frame loop (Engine) that runs them as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object exists)
		{
			return exists != null && !exists.destroyed;
		}

		// A second Destroy of an object already due keeps the first time.
		public static void Destroy(Object obj, float t = 0f)
		{
			// Destroy here casts to GameObject, so destroying a single component throws, unlike
			// Unity, which removes just that component.
			GameObject go = (GameObject)obj;
			if (go.dueAt == null)
				go.dueAt = Time.time + t;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		// A prefab is an inactive object: the copy is active, with copies of its components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			// The copy in this stub always ends up active and gets no children, whereas Unity's
			// clone keeps the original's active state and its child objects.
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = false };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components.Skip(1))
				copy.Add(c.Copy());
			copy.SetActive(true);
			return original is GameObject ? copy : copy.transform;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool kept;
		internal float? dueAt;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			Add(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; internal set; }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Awake();
			return c;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Awake();
		}

		// Awake comes when a component is on an active object for the first time.
		void Awake()
		{
			if (activeInHierarchy)
				foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
				{
					b.awoken = true;
					Engine.Call(b, "Awake");
				}
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return Engine.objects.Where(o => o.activeInHierarchy && o.transform.IsChildOf(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				if (Engine.Live(b))
					Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy()
		{
			Component c = (Component)MemberwiseClone();
			c.awoken = c.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		// True for this transform itself and for any below it.
		internal bool IsChildOf(Transform ancestor)
		{
			for (Transform t = this; t != null; t = t.parent)
				if (t == ancestor)
					return true;
			return false;
		}
	}

	// A simple move of a 2D body from the forces added since the last step; no gravity, no colliders.
	public class Rigidbody2D : Component
	{
		public float angularDrag, angularVelocity;
		public bool isKinematic;
		Vector2 velocity, force;
		float torque;

		public void AddForce(Vector2 f)
		{
			force = new Vector2(force.x + f.x, force.y + f.y);
		}

		public void AddTorque(float t)
		{
			torque += t;
		}

		internal void Step()
		{
			float dt = Time.deltaTime;
			if (!isKinematic)
			{
				velocity = new Vector2(velocity.x + force.x * dt, velocity.y + force.y * dt);
				angularVelocity = (angularVelocity + torque * dt) / (1 + angularDrag * dt);
				transform.position += new Vector3(velocity.x * dt, velocity.y * dt, 0);
				transform.Rotate(new Vector3(0, 0, 1), angularVelocity * dt);
			}
			force = new Vector2(0, 0);
			torque = 0;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	// No sound device: a source plays for the clip's length.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		float start, end;

		/// <summary>
		/// Pitch is ignored in this stub, so a clip always plays for its plain length, unlike
		/// Unity, where pitch changes playback speed.
		/// </summary>
		public bool isPlaying { get { return Time.time < end; } }
		public float time { get { return isPlaying ? Time.time - start : 0; } }

		public void Play()
		{
			start = Time.time;
			end = start + clip.length;
		}

		public void Stop()
		{
			end = 0;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			end = Math.Max(end, Time.time + clip.length);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class GUITexture : Behaviour
	{
		public Color color;
		public Rect pixelInset;
	}

	public class Texture2D : Object
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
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

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }

		internal static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(half) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion {
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
			};
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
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

		public static Color clear { get { return new Color(0, 0, 0, 0); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame is exactly 0.02 s here, unlike Unity, where deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1024×768 until code assigns these fields, whereas Unity reports
		/// the real display.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get { return Engine.scenes[loadedLevel].name; } }

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.scenes.FindIndex(s => s.name == name));
		}
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		/// <summary>
		/// Values are held in memory only in this stub and are lost when the process ends, unlike
		/// Unity, which stores them persistently.
		/// </summary>
		public static int GetInt(string key)
		{
			ints.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public enum KeyCode
	{
		R
	}

	public static class Input
	{
		// The keys pressed this frame; the start and the tests add to it.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	// No renderer: DrawTexture keeps the colour it was drawn at this frame.
	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static Color? drawnColor;

		/// <summary>
		/// Nothing is rendered, so the colour recorded here is the only trace a draw leaves.
		/// </summary>
		public static void DrawTexture(Rect position, Texture2D image)
		{
			drawnColor = color;
		}
	}

	public class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds)
		{
			until = Time.time + seconds;
		}
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		object wait;

		internal void Step()
		{
			if (!owner || !owner.gameObject.activeInHierarchy)
				done = true;
			if (done || wait is WaitForSeconds w && w.until > Time.time || wait is Coroutine c && !c.done)
				return;
			if (routine.MoveNext())
				wait = routine.Current;
			else
				done = true;
		}
	}

	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}
	}

	// The frame loop, the scenes and the objects of the world: what the start and the tests drive.
	public static class Engine
	{
		public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour owner, string method, float time)>();
		internal static int? pending;
		static int frame;

		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
				Remove(go);
			scenes.Clear();
			coroutines.Clear();
			invokes.Clear();
			PlayerPrefs.ints.Clear();
			Input.keysDown.Clear();
			pending = null;
			frame = 0;
			Time.time = 0;
			Social.Active = new Local();
		}

		public static void Play(float seconds)
		{
			for (int n = (int)Math.Round(seconds / Time.deltaTime); n > 0; n--)
				Frame();
		}

		public static void Frame()
		{
			Time.time = ++frame * Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && Live(b))
				{
					b.started = true;
					if (Call(b, "Start") is IEnumerator routine)
						b.StartCoroutine(routine);
				}
			// FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
			// times in one frame.
			Send("FixedUpdate");
			foreach (Rigidbody2D body in objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody2D).Where(b => b != null).ToList())
				body.Step();
			Send("Update");
			foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.owner)
					Call(invoke.owner, invoke.method);
			}
			foreach (Coroutine c in coroutines.ToList())
				c.Step();
			coroutines.RemoveAll(c => c.done);
			GUI.drawnColor = null;
			Send("OnGUI");
			Input.keysDown.Clear();
			foreach (GameObject go in objects.Where(o => o.dueAt <= Time.time).ToList())
				Remove(go);
			if (pending != null)
				Load(pending.Value);
		}

		// Everything not kept goes, the new scene is built, then OnLevelWasLoaded is sent.
		static void Load(int level)
		{
			pending = null;
			foreach (GameObject go in objects.Where(o => !o.kept).ToList())
				Remove(go);
			Application.loadedLevel = level;
			scenes[level].build();
			foreach (GameObject go in objects.ToList())
				go.SendMessage("OnLevelWasLoaded", level);
		}

		static void Remove(GameObject go)
		{
			foreach (GameObject o in objects.Where(o => o.transform.IsChildOf(go.transform)).ToList())
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b))
					Call(b, method);
		}

		internal static bool Live(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		// Messages reach private methods too.
		internal static object Call(MonoBehaviour b, string method, object arg = null)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
	}

	// The platform before any other is activated: no service behind it, so nobody signs in and nothing is reported.
	public class Local : ISocialPlatform, ILocalUser
	{
		public ILocalUser localUser { get { return this; } }
		public bool authenticated { get { return false; } }

		public void Authenticate(Action<bool> callback)
		{
			callback(false);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			callback(false);
		}
	}
}
