// Plain stand-in for the Unity engine, which can't be had here: only the members the scripts in src/
// call, plus Engine, the player loop that example/ drives. No rendering, no physics but box triggers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ", " + z.ToString ("F1") + ")"; }
	}
	public struct Quaternion {
		public static Quaternion identity;
	}

	public class Object {
		public string name;
		// Copies a GameObject with its components' fields and its children into the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// The rotation argument is ignored, and the cast lets only GameObjects be copied,
			// where Unity copies any Object.
			var g = Copy ((GameObject)original, original.name + "(Clone)");
			g.transform.position = position;
			return g;
		}
		static GameObject Copy (GameObject o, string name) {
			var g = new GameObject (name) { tag = o.tag, active = o.active };
			g.components.Clear ();
			foreach (var c in o.components) {
				// MemberwiseClone copies fields shallowly, so a field that points into the
				// original's hierarchy still points there, where Unity points it at the copy.
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = g;
				g.components.Add (k);
			}
			g.transform.children = new List<Transform> ();
			g.transform.parent = null;
			foreach (var b in g.components.OfType<MonoBehaviour> ()) b.started = false;
			foreach (var t in o.transform.children) Copy (t.gameObject, t.gameObject.name).transform.parent = g.transform;
			return g;
		}
		// The object leaves the scene, with its children, at the end of the frame.
		public static void Destroy (Object o) { ((GameObject)o).gone = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true, gone;
		internal List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public Transform transform { get { return (Transform)components[0]; } }
		internal bool Gone { get { return gone || transform.parent != null && transform.parent.gameObject.Gone; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool on) { active = on; }
		public T AddComponent<T> () where T : Component, new () {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponentInParent (Type type) {
			for (var t = transform; t != null; t = t.parent) {
				var c = t.gameObject.components.FirstOrDefault (type.IsInstanceOfType);
				if (c != null) return c;
			}
			return null;
		}
		// Calls the method of that name, private or not, on every script of the object.
		public void SendMessage (string method, params object[] args) {
			// A script without that method is skipped silently, where Unity by default logs an
			// error when no script receives the message.
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ()) b.Call (method, args);
		}
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag (string tag) { return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public void SendMessage (string method) { gameObject.SendMessage (method); }
	}

	// Positions are world positions; moving an object moves its children.
	public class Transform : Component {
		Vector3 pos;
		Transform up;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Vector3 eulerAngles;
		public Vector3 position {
			get { return pos; }
			set {
				foreach (var c in children) c.position += value - pos;
				pos = value;
			}
		}
		public Transform parent {
			get { return up; }
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int i) { return children[i]; }
		/// <summary>
		/// Only adds to eulerAngles; children are not turned, unlike Unity, which rotates in local
		/// space and carries the children.
		/// </summary>
		public void Rotate (float x, float y, float z) { eulerAngles += new Vector3 (x, y, z); }
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal object Call (string method, params object[] args) {
			return GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
		// Runs the named method at once up to its first yield; the rest runs in later frames.
		public void StartCoroutine (string method) {
			Engine.Resume (this, (IEnumerator)Call (method));
		}
	}
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// A box centred on its object's position, sized by its localScale; every collider is a trigger.
	public class Collider : Component {
		public bool enabled = true;
	}
	public class Rigidbody : Component {
		public bool isKinematic;
	}
	public class Renderer : Component {
	}
	public class AudioClip : Object {
	}
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound " + clip.name + " at volume " + AudioListener.volume); }
	}
	public static class AudioListener {
		public static float volume = 1;
	}

	public struct Ray {
		public Vector3 origin;
	}
	public struct RaycastHit {
		public Collider collider;
		public float distance;
	}
	// The camera looks straight along +z, so a screen point is a world x, y.
	public class Camera : Component {
		/// <summary>
		/// With no camera tagged MainCamera this throws, where Unity gives null.
		/// </summary>
		public static Camera main { get { return GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> (); } }
		public Ray ScreenPointToRay (Vector3 point) { return new Ray { origin = new Vector3 (point.x, point.y, transform.position.z) }; }
	}
	public static class Physics {
		// The nearest active box that the ray, cast along +z, enters within the distance.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance) {
			hit = new RaycastHit ();
			Vector3 o = ray.origin;
			foreach (var c in Engine.Colliders ()) {
				Vector3 p = c.transform.position, s = c.transform.localScale;
				float d = p.z - s.z / 2 - o.z;
				if (Math.Abs (o.x - p.x) * 2 < s.x && Math.Abs (o.y - p.y) * 2 < s.y && d >= 0 && d <= distance && (hit.collider == null || d < hit.distance)) {
					hit.collider = c;
					hit.distance = d;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool tapped;
		public static bool GetMouseButtonDown (int button) { return button == 0 && tapped; }
	}
	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 0.02 seconds a frame, scaled, where Unity's frame time varies.
		/// </summary>
		public static float deltaTime { get { return Engine.Step * timeScale; } }
	}
	// Ints kept in memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}
	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}
	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel (string name) { LoadLevel (Engine.scenes.FindIndex (s => s.name == name)); }
		// Empties the scene and builds the scene of that index.
		public static void LoadLevel (int index) {
			Engine.objects.Clear ();
			Engine.routines.Clear ();
			loadedLevel = index;
			// The new scene is built at once, inside the call, where Unity completes the load in
			// the next frame.
			Engine.scenes[index].build ();
		}
		public static void OpenURL (string url) { Console.WriteLine ("open " + url); }
	}

	// The player loop: the scene's objects, the build's scenes, and one frame at a time.
	public static class Engine {
		public const float Step = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static float clock;

		// The next frame sees the mouse button go down at x, y.
		public static void Tap (float x, float y) {
			Input.mousePosition = new Vector3 (x, y, 0);
			Input.tapped = true;
		}
		public static void Frame () {
			foreach (var b in Active ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => !b.started).ToArray ()) {
				b.started = true;
				b.Call ("Start");
			}
			if (Time.timeScale > 0) {
				Send ("FixedUpdate");
				Triggers ();
			}
			Send ("Update");
			clock += Time.deltaTime;
			foreach (var r in routines.ToArray ()) {
				if (r.at <= clock) {
					routines.Remove (r);
					if (!r.owner.gameObject.Gone) Resume (r.owner, r.routine);
				}
			}
			var dead = objects.Where (o => o.Gone).ToArray ();
			foreach (var o in dead) o.gone = true;
			foreach (var o in dead) o.transform.parent = null;
			objects.RemoveAll (o => o.gone);
			Input.tapped = false;
		}
		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add ((owner, routine, clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
		static GameObject[] Active () { return objects.Where (o => o.activeInHierarchy).ToArray (); }
		internal static Collider[] Colliders () { return Active ().SelectMany (o => o.components.OfType<Collider> ()).Where (c => c.enabled).ToArray (); }
		static void Send (string method) {
			foreach (var o in Active ()) o.SendMessage (method);
		}
		// OnTriggerEnter goes to both objects when two boxes start to overlap.
		static void Triggers () {
			// No Rigidbody is needed for a trigger message here, where Unity needs one on at least
			// one of the two objects.
			var cs = Colliders ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cs.Length; i++) {
				for (int j = i + 1; j < cs.Length; j++) {
					Vector3 a = cs[i].transform.position - cs[j].transform.position, s = cs[i].transform.localScale + cs[j].transform.localScale;
					if (Math.Abs (a.x) * 2 >= s.x || Math.Abs (a.y) * 2 >= s.y || Math.Abs (a.z) * 2 >= s.z) continue;
					now.Add ((cs[i], cs[j]));
					if (touching.Contains ((cs[i], cs[j]))) continue;
					cs[i].gameObject.SendMessage ("OnTriggerEnter", cs[j]);
					cs[j].gameObject.SendMessage ("OnTriggerEnter", cs[i]);
				}
			}
			touching = now;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
