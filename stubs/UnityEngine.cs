// Stand-in for the Unity 4 engine (UnityEngine): only the members the scripts call, plus Engine.Frame,
// the entry a host calls to run one frame. There is no renderer, sound device or real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Casts to GameObject, so a component passed here throws InvalidCastException, where Unity
	/// would remove only that component; the object goes at the end of the first Frame whose time
	/// reaches Time.time + t.
	/// </summary>
	public class Object
	{
		string objectName;
		internal bool removed;
		internal virtual bool destroyed { get { return removed; } }
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static void Destroy(Object obj, float t = 0)
		{
			Engine.pendingDestroy.Add(Tuple.Create((GameObject)obj, Time.time + t));
		}

		/// <summary>
		/// The copy is always set active, whereas Unity's clone keeps the original's active state;
		/// only a GameObject can be passed.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.SetActive(true);
			return copy;
		}

		/// <summary>The components of the given type, or the GameObjects, that are active in the scene.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<GameObject> active = Engine.objects.Where(go => go.activeInHierarchy).ToList();
			if (type == typeof(GameObject))
				return active.ToArray();
			return active.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray();
		}

		internal object Clone() { return MemberwiseClone(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// Awake is not called here, as Unity calls it inside AddComponent; the next Frame calls
		/// Awake and Start together.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}

		/// <summary>Calls the method on every script of this object, private ones too.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			copy.transform.position = transform.position;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = parent;
			foreach (Component component in components)
			{
				Component clone = (Component)component.Clone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour)
					((MonoBehaviour)clone).started = false;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Remove()
		{
			removed = true;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool destroyed { get { return gameObject.destroyed; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (coroutine.Step())
				Engine.coroutines.Add(coroutine);
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;

		/// <summary>Runs the routine to its next yield; false once it has ended.</summary>
		internal bool Step()
		{
			if (!routine.MoveNext())
				return false;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds resumes at the current time, so a yield
			// null in a coroutine started during Update steps again later in that same Frame, a
			// frame earlier than in Unity.
			resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation;

		public Vector3 forward { get { return rotation.forward; } }

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { float m = magnitude; return m == 0 ? this : this * (1 / m); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	}

	/// <summary>A rotation held as the direction it faces; the default faces +z.</summary>
	public struct Quaternion
	{
		Vector3 direction;

		public Vector3 forward { get { return direction.magnitude == 0 ? new Vector3(0, 0, 1) : direction; } }

		public static Quaternion LookRotation(Vector3 forward)
		{
			return new Quaternion { direction = forward.normalized };
		}

		/// <summary>
		/// Blends the two facing directions linearly and renormalizes, unlike Unity's spherical
		/// interpolation; t is clamped to 0..1 as there.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Min(Math.Max(t, 0), 1);
			Vector3 turned = a.forward + (b.forward - a.forward) * t;
			return turned.magnitude == 0 ? b : LookRotation(turned);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color red { get { return new Color { r = 1, a = 1 }; } }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) { int value; values.TryGetValue(key, out value); return value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>Set by Quit; the host stops on it.</summary>
		public static bool hasQuit;

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		/// <summary>
		/// Prints the address instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void Quit() { hasQuit = true; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The keys the host holds down during the frame.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	public static class Screen
	{
		public static bool showCursor;
	}

	public class AudioClip : Object { }

	/// <summary>No sound device: PlayOneShot plays nothing.</summary>
	public class AudioSource : Component
	{
		public bool mute;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Animation : Component
	{
		string playing;
		/// <summary>
		/// Always answers true and marks the name as playing even with no such clip, unlike Unity's
		/// Play, which returns false for a missing clip; nothing here ever stops playing.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	/// <summary>Walks straight to its destination at speed units a second; no navigation mesh.</summary>
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		Vector3? destination;

		public float remainingDistance { get { return destination == null ? 0 : Vector3.Distance(transform.position, destination.Value); } }

		public bool SetDestination(Vector3 target) { destination = target; return true; }

		internal void Move(float seconds)
		{
			if (remainingDistance <= speed * seconds)
				transform.position = destination ?? transform.position;
			else
				transform.position = transform.position + (destination.Value - transform.position).normalized * (speed * seconds);
		}
	}

	/// <summary>A sphere of radius around its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest collider the ray crosses within distance; one that holds the origin is passed over.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			float nearest = distance;
			foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
			{
				Vector3 toCentre = collider.transform.position - origin;
				float along = Vector3.Dot(toCentre, direction);
				float depth = collider.radius * collider.radius - (Vector3.Dot(toCentre, toCentre) - along * along);
				if (toCentre.magnitude < collider.radius || along < 0 || depth < 0)
					continue;
				float entry = along - (float)Math.Sqrt(depth);
				if (entry <= nearest)
				{
					nearest = entry;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>What Unity's player loop does for the scripts; a host calls Frame and registers scene builders.</summary>
	public static class Engine
	{
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Tuple<GameObject, float>> pendingDestroy = new List<Tuple<GameObject, float>>();
		internal static string pendingLevel;

		/// <summary>Starts new scripts, then runs triggers, Update, agents and coroutines; ends with pending Destroy and LoadLevel.</summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().Where(script => !script.started).ToList()).Count > 0)
				foreach (MonoBehaviour script in fresh)
				{
					script.started = true;
					Call(script, "Awake", null);
					Call(script, "Start", null);
				}
			Collider[] colliders = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().ToArray();
			foreach (Collider trigger in colliders.Where(collider => collider.isTrigger))
				foreach (Collider other in colliders)
					if (other != trigger && Vector3.Distance(trigger.transform.position, other.transform.position) < trigger.radius + other.radius)
						trigger.gameObject.SendMessage("OnTriggerStay", other);
			foreach (MonoBehaviour script in Scripts())
				Call(script, "Update", null);
			foreach (NavMeshAgent agent in Object.FindObjectsOfType(typeof(NavMeshAgent)))
				agent.Move(Time.deltaTime);
			foreach (Coroutine coroutine in coroutines.ToList())
				if (coroutine.owner.destroyed || (Time.time >= coroutine.resumeAt && !coroutine.Step()))
					coroutines.Remove(coroutine);
			foreach (Tuple<GameObject, float> due in pendingDestroy.Where(pending => pending.Item2 <= Time.time).ToList())
			{
				pendingDestroy.Remove(due);
				due.Item1.Remove();
			}
			if (pendingLevel != null)
			{
				foreach (GameObject go in objects.ToList())
					go.Remove();
				coroutines.Clear();
				pendingDestroy.Clear();
				Application.loadedLevelName = pendingLevel;
				pendingLevel = null;
				scenes[Application.loadedLevelName]();
			}
		}

		static List<MonoBehaviour> Scripts()
		{
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
		}

		/// <summary>Calls a script's method by name, private ones too; an exception is printed and the frame goes on, as in Unity.</summary>
		internal static void Call(MonoBehaviour script, string methodName, object value)
		{
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || script.destroyed)
				return;
			try
			{
				method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}
	}
}
