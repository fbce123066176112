// Stand-in for the Unity engine, the host program, which can't run here: only the members the game's scripts
// call. No physics, rendering or sound: a contact, a force, a sound or an animation is said on standard output.
// Host does the engine's part: frames (Start, FixedUpdate, Update, coroutines), input, contacts, a fresh start,
// and UnitySendMessage for the iOS native side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine {

	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// Empty, since nothing here loads scenes; Unity keeps the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			Host.Call (component, "Awake");
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		/// <summary>
		/// A method that no behaviour has is skipped silently; Unity by default logs an error when
		/// a message has no receiver.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var behaviour in components.OfType<MonoBehaviour> ().ToList ())
				Host.Call (behaviour, methodName, value);
		}

		public static GameObject Find (string name) {
			return scene.Find (o => o.activeSelf && o.name == name);
		}

		/// <summary>
		/// An unknown tag gives null here, whereas Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.Find (o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (string methodName) {
			Host.Start (this, methodName, (IEnumerator) Host.Call (this, methodName));
		}

		public void StartCoroutine (IEnumerator routine) {
			Host.Start (this, null, routine);
		}

		public void StopCoroutine (string methodName) {
			Host.routines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 up = new Vector3 (0, 1, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator * (float d, Vector3 a) {
			return new Vector3 (d * a.x, d * a.y, d * a.z);
		}

		public override string ToString () {
			return string.Format ("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public static class Mathf {
		public const float PI = (float) Math.PI;

		public static float Sin (float f) {
			return (float) Math.Sin (f);
		}

		public static float Clamp01 (float value) {
			return Math.Clamp (value, 0f, 1f);
		}

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Clamp01 (t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static float Range (float min, float max) {
			return min + (float) random.NextDouble () * (max - min);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key, int defaultValue = 0) {
			return ints.TryGetValue (key, out var value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		/// <summary>
		/// Does nothing: prefs live only in memory and only ints are kept, whereas Unity writes
		/// them to storage.
		/// </summary>
		public static void Save () {
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	public static class Input {
		internal static bool mouseDown;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 force;

		/// <summary>
		/// Replaces the stored force and moves nothing; Unity accumulates forces and applies them
		/// in its physics step.
		/// </summary>
		public void AddForce (Vector3 force) {
			this.force = force;
			Debug.Log (name + " gets a force of " + force);
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioClip : Object {
		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {
			Debug.Log (name + " sounds " + clip.name);
		}
	}

	public class AnimationState {
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState> ();
		string playing;

		public AnimationState this[string name] {
			// An unknown name creates a new state here, whereas Unity returns null.
			get {
				var state = states.Find (s => s.name == name);
				if (state == null)
					states.Add (state = new AnimationState { name = name });
				return state;
			}
		}

		/// <summary>
		/// Always returns true, even for a clip never added; Unity returns false when it has no
		/// such animation.
		/// </summary>
		public bool Play (string animation) {
			playing = this[animation].name;
			Debug.Log (name + " plays " + animation);
			return true;
		}

		public bool IsPlaying (string animation) {
			return playing == animation;
		}

		public IEnumerator GetEnumerator () {
			return states.GetEnumerator ();
		}
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Host {
		internal class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static List<Routine> routines = new List<Routine> ();
		public const float frameTime = 0.02f;
		static int frame;

		static unsafe Host () {
			UnitySetSendMessage (&UnitySendMessage);
		}

		[DllImport ("__Internal")]
		static extern unsafe void UnitySetSendMessage (delegate* unmanaged<byte*, byte*, byte*, void> send);

		[UnmanagedCallersOnly]
		static unsafe void UnitySendMessage (byte* obj, byte* method, byte* message) {
			GameObject.Find (Marshal.PtrToStringUTF8 ((IntPtr) obj))?.SendMessage (Marshal.PtrToStringUTF8 ((IntPtr) method), Marshal.PtrToStringUTF8 ((IntPtr) message));
		}

		// A fresh start: no object, coroutine, input or saved preference is left.
		public static void Clear () {
			GameObject.scene.Clear ();
			routines.Clear ();
			PlayerPrefs.ints.Clear ();
			Time.time = 0;
		}

		public static void Tap () {
			Input.mouseDown = true;
		}

		public static void Touch () {
			Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
		}

		// Two objects meet: each gets OnCollisionEnter with the other.
		public static void Contact (GameObject a, GameObject b) {
			a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b });
			b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a });
		}

		// The frames of that many seconds, one frame at least.
		public static void Run (float seconds) {
			for (int i = 0; i < Math.Max (1, (int) Math.Round (seconds / frameTime)); i++)
				Step ();
		}

		/// <summary>
		/// Runs one FixedUpdate and one Update per frame with a fixed 0.02-second delta; Unity may
		/// run FixedUpdate zero or several times per frame and measures deltaTime.
		/// </summary>
		public static void Step () {
			frame++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			var behaviours = GameObject.scene.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours)
				if (b.enabled && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (var method in new[] { "FixedUpdate", "Update" })
				foreach (var b in behaviours)
					if (b.enabled && b.started)
						Call (b, method);
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && Time.time >= r.until - 0.0001f && routines.Contains (r))
					Advance (r);
			Input.mouseDown = false;
			Input.touches = new Touch[0];
		}

		internal static void Start (MonoBehaviour owner, string name, IEnumerator body) {
			var r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Advance (r);
		}

		static void Advance (Routine r) {
			r.frame = frame;
			if (r.body.MoveNext ()) {
				var wait = r.body.Current as WaitForSeconds;
				r.until = wait == null ? 0 : Time.time + wait.seconds;
			} else
				routines.Remove (r);
		}

		internal static object Call (object target, string methodName, object value = null) {
			var method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			return method.Invoke (target, method.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}
}
