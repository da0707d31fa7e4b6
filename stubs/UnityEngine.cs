// Stand-in for the Unity engine: only the members that the game, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T FindObjectOfType<T> () where T : Component {
			return SceneManager.Objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<T> ()).FirstOrDefault ();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform = new Transform ();
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			SceneManager.Objects.Add (this);
		}
		public void SetActive (bool value) {
			activeSelf = value;
		}
		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
	}

	public class Transform {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x, y, z;

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public class Collider : Component {
	}

	public class MonoBehaviour : Component {
		// Each coroutine, with the scaled time it still waits.
		readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float> ();
		bool started;

		public void StartCoroutine (IEnumerator routine) {
			Resume (routine);
		}
		void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
			else
				routines.Remove (routine);
		}
		// Start once, Update, then the coroutines started before this frame.
		internal void Frame (float scaledTime) {
			IEnumerator[] running = routines.Keys.ToArray ();
			if (!started) {
				started = true;
				Call ("Start");
			}
			Call ("Update");
			foreach (IEnumerator routine in running) {
				if ((routines[routine] -= scaledTime) <= 0)
					Resume (routine);
			}
		}
		void Call (string message) {
			// Only non-public Start and Update are found here; Unity calls them whatever their
			// access.
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (this, null);
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
		public bool isDone => true;
	}

	public static class Time {
		public static float timeScale = 1;
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, while Unity's PlayerPrefs saves them to
		/// disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key) {
			return prefs.GetValueOrDefault (key) as int? ?? 0;
		}
		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}
		public static string GetString (string key) {
			return prefs.GetValueOrDefault (key) as string ?? "";
		}
		public static void SetString (string key, string value) {
			prefs[key] = value;
		}
		public static void DeleteAll () {
			prefs.Clear ();
		}
	}

	public static class Application {
		/// <summary>
		/// Fixed here; in Unity this is the bundle identifier from the player settings.
		/// </summary>
		public static string identifier => "com.example.game";
		public static bool hasQuit;

		public static void OpenURL (string url) {
			Debug.Log ("Open URL: " + url);
		}
		public static void Quit () {
			hasQuit = true;
		}
		public static void LoadLevel (int index) {
			SceneManager.Load (index, index);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// The scenes in build order, each with its builder.
		public static readonly List<(string name, Action build)> BuildSettings = new List<(string, Action)> ();
		public static List<GameObject> Objects = new List<GameObject> ();
		// Binary-exact, so that waits end on whole frames.
		const float FrameTime = 0.125f;

		/// <summary>
		/// The scene is built completely before this returns, and isDone is always true; Unity's
		/// LoadSceneAsync loads over later frames.
		/// </summary>
		public static AsyncOperation LoadSceneAsync (string name) {
			Load (BuildSettings.FindIndex (s => s.name == name), name);
			return new AsyncOperation ();
		}
		internal static void Load (int index, object asked) {
			if (index < 0 || index >= BuildSettings.Count) {
				Debug.Log ("Scene " + asked + " is not in the build settings");
				return;
			}
			Objects = new List<GameObject> ();
			Debug.Log ("Loaded scene " + BuildSettings[index].name);
			BuildSettings[index].build ();
		}
		// A scene loaded meanwhile ends the frame.
		public static void Frame () {
			List<GameObject> scene = Objects;
			foreach (MonoBehaviour script in scene.SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ()) {
				if (Objects == scene && script.gameObject.activeSelf)
					script.Frame (FrameTime * Time.timeScale);
			}
		}
		public static void Run (float seconds) {
			for (float t = 0; t < seconds; t += FrameTime)
				Frame ();
		}
	}
}
