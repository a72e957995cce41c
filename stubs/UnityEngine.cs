// A plain stand-in for the Unity engine, which can't run here: only what is called of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class SerializeField : Attribute { }

	public struct Vector3 {
		public float z;
	}

	public class Sprite {
		public string name;
	}

	public class GameObject {
		public string name;
		public Transform transform;
		public bool activeSelf = true;
		internal List<Component> _components = new ();

		public GameObject (string name){
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		// Awake once, then OnEnable, when it turns active.
		public void SetActive (bool value){
			// Unlike Unity, only this object's own behaviours wake, not those of its children, no
			// OnDisable runs on turning inactive, and AddComponent on an active object runs no
			// Awake until a later turn to active.
			bool turnsActive = value && !activeSelf;
			activeSelf = value;
			if (turnsActive) {
				_components.OfType<MonoBehaviour> ().ToList ().ForEach (behaviour => behaviour.Enable ());
			}
		}

		public T AddComponent<T> () where T : Component, new(){
			T component = new T { gameObject = this };
			_components.Add (component);
			return component;
		}

		/// <summary>
		/// Unlike Unity's SendMessage, which logs an error when no component has the method, a
		/// missing method is silently skipped.
		/// </summary>
		public void SendMessage (string methodName, object value = null) => _components.ToList ().ForEach (component => component.Call (methodName, value));
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : Component => gameObject._components.OfType<T> ().FirstOrDefault ();

		// By name, private ones too.
		internal void Call (string methodName, object value = null){
			object[] values = value == null ? new object[0] : new[] { value };
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, values.Select (v => v.GetType ()).ToArray ())?.Invoke (this, values);
		}
	}

	public class Transform : Component, IEnumerable {
		private List<Transform> _children = new ();

		public void SetParent (Transform parent) => parent._children.Add (this);

		public Vector3 eulerAngles {
			get;
			set { field = new Vector3 { z = (value.z % 360 + 360) % 360 }; }
		}

		public IEnumerator GetEnumerator () => _children.GetEnumerator ();

		public Transform Find (string name) => _children.FirstOrDefault (child => child.gameObject.name == name);

		/// <summary>
		/// x and y are ignored, unlike Unity, which rotates about all three axes.
		/// </summary>
		public void Rotate (float x, float y, float z) => eulerAngles = new Vector3 { z = eulerAngles.z + z };
	}

	public class MonoBehaviour : Component {
		private static List<MonoBehaviour> _all = new ();
		private Dictionary<IEnumerator, float> _routines = new ();
		private bool _awake, _started;

		public MonoBehaviour (){
			_all.Add (this);
		}

		internal void Enable (){
			if (!_awake) {
				_awake = true;
				Call ("Awake");
			}
			Call ("OnEnable");
		}

		// Runs to its first yield now, and on when its wait is over.
		public void StartCoroutine (IEnumerator routine){
			_routines [routine] = 0;
			Resume (routine);
		}

		private void Resume (IEnumerator routine){
			if (!routine.MoveNext ()) {
				_routines.Remove (routine);
			} else if (_routines.ContainsKey (routine)) {
				_routines [routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			}
		}

		public void StopCoroutine (IEnumerator routine) => _routines.Remove (routine);

		public void StopAllCoroutines () => _routines.Clear ();

		// On active objects: Start once, Update, and the coroutines due.
		internal static void Frame (){
			// Only activeSelf is checked, so unlike Unity a behaviour under an inactive parent
			// still gets Start, Update and its coroutines.
			foreach (MonoBehaviour behaviour in _all.ToArray ().Where (behaviour => behaviour.gameObject.activeSelf)) {
				if (!behaviour._started) {
					behaviour._started = true;
					behaviour.Call ("Start");
				}
				behaviour.Call ("Update");
				foreach (IEnumerator routine in behaviour._routines.Keys.ToArray ()) {
					if (behaviour._routines.ContainsKey (routine) && (behaviour._routines [routine] -= Time.deltaTime) <= 0) {
						behaviour.Resume (routine);
					}
				}
			}
		}
	}

	public class WaitForSeconds (float seconds) {
		internal float seconds = seconds;
	}

	public static class Time {
		// A power of two, so that frame times add up exactly.
		public static float deltaTime = 1f / 32;

		// Beyond Unity's API: runs frames for seconds.
		public static void RunFrames (float seconds){
			for (int frame = (int)Math.Round (seconds / deltaTime); frame > 0; frame--) {
				MonoBehaviour.Frame ();
			}
		}
	}

	public static class Random {
		public static int Range (int min, int max) => System.Random.Shared.Next (min, max);

		public static float Range (float min, float max) => min + System.Random.Shared.NextSingle () * (max - min);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	// A line a change in PlayerPrefs.txt; the last for a key counts.
	public static class PlayerPrefs {
		private const string FileName = "PlayerPrefs.txt";

		public static string GetString (string key, string defaultValue) => (File.Exists (FileName) ? File.ReadLines (FileName).LastOrDefault (line => line.StartsWith (key + "\t"))?.Substring (key.Length + 1) : null) ?? defaultValue;

		public static void SetString (string key, string value) => File.AppendAllText (FileName, key + "\t" + value + "\n");
	}
}

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement { }
