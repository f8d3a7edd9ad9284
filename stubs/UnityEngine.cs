// Stand-in for the Unity engine, a host that can't run here and is not rebuilt: only the types and
// members the scripts, the example and the tests use, with just enough engine (scene, frames,
// coroutines, sphere physics) for the scripts to run for real. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o)
		{
			return o != null && !o.destroyed;
		}

		public static void Destroy (Object obj, float t = 0f)
		{
			// Only a GameObject can be destroyed in this stub: a component throws
			// InvalidCastException, whereas Unity removes just that component.
			Engine.destroys.Add ((Engine.frame + Engine.Frames (t), (GameObject)obj));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, Transform parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			Engine.scene.Add (this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			// Unity runs Awake as a component is added to an active object; this stub runs nothing
			// until the next played frame calls Start.
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public static GameObject Find (string name)
		{
			return Engine.scene.FirstOrDefault (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			T found = GetComponent<T> ();
			// Inactive children are searched too, unlike Unity's default, which skips components
			// on inactive objects.
			foreach (Transform child in transform) {
				if (found == null) {
					found = child.GetComponentInChildren<T> ();
				}
			}
			return found;
		}

		public void SendMessage (string methodName, object value = null)
		{
			// A message that no component takes is dropped silently, whereas Unity's default logs
			// an error.
			foreach (Component c in gameObject.components.ToList ()) {
				Engine.Call (c, methodName, value);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		Vector3 worldPosition;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get { return worldPosition; }
			set {
				Vector3 moved = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) {
					// A parent's move shifts its children by the same offset, but turning the
					// parent through eulerAngles never turns or moves them, unlike Unity.
					child.position += moved;
				}
			}
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public IEnumerator GetEnumerator ()
		{
			return children.GetEnumerator ();
		}

		// Only the turn about the vertical (eulerAngles.y, in degrees) is applied: the level turns nothing else.
		public Vector3 TransformDirection (Vector3 d)
		{
			float y = eulerAngles.y * MathF.PI / 180f;
			d = new Vector3 (d.x * MathF.Cos (y) + d.z * MathF.Sin (y), d.y, d.z * MathF.Cos (y) - d.x * MathF.Sin (y));
			return parent == null ? d : parent.TransformDirection (d);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (routine);
		}
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetFloat (string name, float value) { floats [name] = value; }
		public void SetBool (string name, bool value) { bools [name] = value; }
		public float GetFloat (string name) { return floats.GetValueOrDefault (name); }
		/// <summary>
		/// Any parameter name is accepted and unknown ones read as 0 or false, whereas Unity warns
		/// about a parameter the controller lacks.
		/// </summary>
		public bool GetBool (string name) { return bools.GetValueOrDefault (name); }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1f;
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip)
		{
			played.Add (clip);
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				Camera camera = Engine.scene.FirstOrDefault (g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera> ();
				return camera != null && camera.enabled ? camera : null;
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			Vector3 d = direction * (1f / direction.magnitude);
			// Only spheres are tested, and a ray that starts inside one hits its far side, whereas
			// Unity ignores colliders a ray starts in.
			foreach (SphereCollider sphere in Engine.Active<SphereCollider> ().Where (s => (layerMask & (1 << s.gameObject.layer)) != 0)) {
				Vector3 o = sphere.transform.position - origin;
				float along = o.x * d.x + o.y * d.y + o.z * d.z;
				float across = sphere.radius * sphere.radius - (o.magnitude * o.magnitude - along * along);
				if (across < 0) {
					continue;
				}
				float root = MathF.Sqrt (across);
				float distance = along - root >= 0 ? along - root : along + root;
				if (distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = sphere;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
	}

	public struct Color
	{
		public float r, g, b;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color red { get { return new Color (1, 0, 0); } }
		public static Color white { get { return new Color (1, 1, 1); } }
		public static Color yellow { get { return new Color (1, 0.92f, 0.016f); } }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void DrawRay (Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}

	public enum RuntimePlatform
	{
		OSXPlayer, WindowsPlayer, LinuxPlayer, Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	}

	public static class Random
	{
	}

	// The engine's frame loop, which the host drives: Play runs fixed 0.02 s frames, Clear empties the
	// scene and its clock as loading a scene does.
	public static class Engine
	{
		public const float step = 0.02f;
		public static int frame;
		internal static List<GameObject> scene = new List<GameObject> ();
		internal static List<(int due, GameObject obj)> destroys = new List<(int, GameObject)> ();
		static List<(int due, IEnumerator routine)> routines = new List<(int, IEnumerator)> ();

		public static float time {
			get { return frame * step; }
		}

		public static void Clear ()
		{
			scene.Clear ();
			destroys.Clear ();
			routines.Clear ();
			frame = 0;
		}

		public static void Play (float seconds)
		{
			for (int n = Frames (seconds); n > 0; n--) {
				frame++;
				foreach (MonoBehaviour b in Active<MonoBehaviour> ().Where (b => b.enabled && !b.started)) {
					b.started = true;
					Call (b, "Start");
				}
				Send ("FixedUpdate");
				foreach (Rigidbody body in Active<Rigidbody> ()) {
					// Bodies get no gravity and no contact response, unlike a Unity Rigidbody,
					// which falls by default.
					body.transform.position += body.velocity * step;
				}
				List<SphereCollider> spheres = Active<SphereCollider> ();
				foreach (SphereCollider a in spheres) {
					foreach (SphereCollider b in spheres.Where (b => b != a && (b.transform.position - a.transform.position).magnitude < a.radius + b.radius)) {
						// The message is sent each frame to both members of every overlapping
						// pair, with or without a Rigidbody, whereas Unity needs one on the pair.
						a.SendMessage ("OnCollisionStay", new Collision { collider = b, gameObject = b.gameObject });
					}
				}
				Send ("Update");
				foreach (var r in routines.Where (r => r.due <= frame).ToList ()) {
					routines.Remove (r);
					Resume (r.routine);
				}
				foreach (var d in destroys.Where (d => d.due <= frame).ToList ()) {
					destroys.Remove (d);
					Remove (d.obj);
				}
			}
		}

		internal static int Frames (float seconds)
		{
			return (int)MathF.Round (seconds / step);
		}

		internal static List<T> Active<T> ()
		{
			return scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToList ();
		}

		internal static void Resume (IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add ((frame + (wait == null ? 1 : Frames (wait.seconds)), routine));
			}
		}

		static void Send (string message)
		{
			foreach (MonoBehaviour b in Active<MonoBehaviour> ().Where (b => b.enabled)) {
				Call (b, message);
			}
		}

		// Unity messages are found by name, public or private, as the engine does.
		internal static void Call (Component c, string message, object value = null)
		{
			MethodInfo method = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (c, method.GetParameters ().Length == 0 ? null : new[] { value });
		}

		static void Remove (GameObject g)
		{
			g.destroyed = true;
			g.components.ForEach (c => c.destroyed = true);
			scene.Remove (g);
			foreach (Transform child in g.transform.children.ToList ()) {
				Remove (child.gameObject);
			}
			g.transform.parent = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Color color = Color.white;
	}
}
