// Stand-in for the Unity engine: only the members that the game's scripts call, and a plain frame
// loop (Engine) that runs them as Unity does. Nothing is drawn and there is no physics: the host
// builds the scenes in code and delivers the clicks and the trigger messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	/// <summary>
	/// Component.send calls each script message by name through reflection; Engine's frame loop,
	/// the Invoke queue and SendMessage all call scripts through it.
	/// </summary>
	public class Object {
		public string name;

		public override string ToString () { return name; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }


		/// <summary>
		/// Only sets the flag here; Unity runs OnEnable or OnDisable inside SetActive, and Awake on
		/// a first activation.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		/// <summary>
		/// Awake waits for the next Engine frame here, while Unity runs Awake inside AddComponent
		/// on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T c = new T { name = name, gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }

		/// <summary>
		/// A message no component has is ignored here; Unity's SendMessage logs an error for it by
		/// default.
		/// </summary>
		public void SendMessage (string message, object value = null) {
			foreach (Component c in components.ToList ()) {
				c.send (message, value);
			}
		}
	}

	public class Component : Object {
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }

		// Messages are found by name, private ones too, as Unity finds them.
		internal void send (string message, object value = null) {
			MethodInfo m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) {
				m.Invoke (this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters ().Length == 0 ? null : new [] { value }, null);
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		static string last;

		// The console's Collapse: a message equal to the one before is not printed again.
		public static void print (object message) {
			string s = "" + message;
			if (s != last) {
				Console.WriteLine (s);
			}
			last = s;
		}

		public void Invoke (string method, float time) { Engine.calls.Add (new Engine.Call { target = this, method = method, at = Engine.now + time }); }

		public void InvokeRepeating (string method, float time, float repeatRate) { Engine.calls.Add (new Engine.Call { target = this, method = method, at = Engine.now + time, repeat = repeatRate }); }

		public void CancelInvoke (string method) { Engine.calls.RemoveAll (c => c.target == this && c.method == method); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;

		public void Rotate (float x, float y, float z) { rotation = new Quaternion (rotation.x + x, rotation.y + y, rotation.z + z); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float dx = target.x - current.x, dy = target.y - current.y, dz = target.z - current.z;
			float d = (float)Math.Sqrt (dx * dx + dy * dy + dz * dz);
			if (d <= maxDistanceDelta || d == 0f) {
				return target;
			}
			float f = maxDistanceDelta / d;
			return new Vector3 (current.x + dx * f, current.y + dy * f, current.z + dz * f);
		}

		public override string ToString () { return string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	// Holds the Euler angles in degrees: the scripts only copy rotations and turn a wheel about z.
	public struct Quaternion {
		public float x, y, z;

		public Quaternion (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public override string ToString () { return new Vector3 (x, y, z).ToString (); }
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int> ();

		public static int GetInt (string key) { return saved.TryGetValue (key, out int v) ? v : 0; }

		public static void SetInt (string key, int value) { saved [key] = value; }

		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Application {
		public static int loadedLevel;

		public static void LoadLevel (string name) { Engine.pending = Engine.scenes.FindIndex (s => s.name == name); }

		public static void LoadLevel (int index) { Engine.pending = index; }
	}

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;

		public override string ToString () { return name + " (" + mainTexture + ")"; }
	}

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Rigidbody : Component {
		public float mass;
	}

	public class Collider : Component { }

	public class AudioSource : Behaviour {
		public int played;

		public void Play () { played++; }
	}

	public class GUIText : Behaviour {
		public string text;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		/// <summary>
		/// With no active platform nothing happens and the callback never runs; in Unity,
		/// Social.Active starts as a built-in platform.
		/// </summary>
		public static void ReportProgress (string achievementID, double progress, Action<bool> callback) { Active?.ReportProgress (achievementID, progress, callback); }

		public static void ReportScore (long score, string board, Action<bool> callback) { Active?.ReportScore (score, board, callback); }

		public static void ShowAchievementsUI () { Active?.ShowAchievementsUI (); }
	}

	/// <summary>
	/// The frame loop. Scenes are builders that the host registers in build order; a load clears
	/// every object and pending Invoke and runs the builder, while statics and the time scale stay.
	/// </summary>
	public static class Engine {
		public const float frame = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string, Action)> ();
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Call> calls = new List<Call> ();
		internal static int pending = -1;
		internal static double now;

		internal class Call {
			public MonoBehaviour target;
			public string method;
			public double at;
			public float repeat;
		}

		public static GameObject Find (string name) { return objects.FirstOrDefault (o => o.name == name); }

		public static void Load (string scene) { Load (scenes.FindIndex (s => s.name == scene)); }

		public static void Load (int index) {
			objects.Clear ();
			calls.Clear ();
			pending = -1;
			Application.loadedLevel = index;
			Console.WriteLine ("[scene] " + scenes [index].name);
			scenes [index].build ();
		}

		public static void Run (float seconds) {
			for (int i = 0; i < Math.Round (seconds / frame); i++) {
				Frame ();
			}
		}

		static bool on (Component c) { return c.gameObject.activeInHierarchy && !(c is Behaviour b && !b.enabled); }

		// Awake for every new component of an active object, then Start, FixedUpdate and Update,
		// then the Invokes that are due in scaled time, then a load that was asked for.
		public static void Frame () {
			Time.deltaTime = frame * Time.timeScale;
			now += Time.deltaTime;
			List<Component> live = objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).ToList ();
			foreach (Component c in live.Where (c => !c.awoken && c.gameObject.activeInHierarchy)) {
				c.awoken = true;
				c.send ("Awake");
			}
			foreach (Component c in live.Where (c => c.awoken && !c.started && on (c))) {
				c.started = true;
				c.send ("Start");
			}
			// FixedUpdate runs once a frame here whatever the time scale; Unity runs it once per
			// fixed step of scaled time, so seldom when the scale is near zero.
			foreach (string message in new [] { "FixedUpdate", "Update" }) {
				foreach (Component c in live.Where (c => c.started && on (c))) {
					c.send (message);
				}
			}
			foreach (Call call in calls.Where (c => c.at <= now + 1e-6).OrderBy (c => c.at).ToList ()) {
				if (!calls.Contains (call)) {
					continue;
				}
				if (call.repeat > 0f) {
					call.at += call.repeat;
				} else {
					calls.Remove (call);
				}
				call.target.send (call.method);
			}
			if (pending >= 0) {
				Load (pending);
			}
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate (Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }

		void ReportProgress (string achievementID, double progress, Action<bool> callback);

		void ReportScore (long score, string board, Action<bool> callback);

		void ShowAchievementsUI ();
	}
}

namespace UnityEngine.Events {

	public class UnityEvent {
		readonly List<Action> listeners = new List<Action> ();

		public void AddListener (Action call) { listeners.Add (call); }

		public void Invoke () {
			foreach (Action call in listeners.ToList ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}
