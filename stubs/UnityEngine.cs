// Stand-in for the Unity engine (UnityEngine.dll): only the members that the two scripts, the
// start in example/ and the tests call. It is not Unity: nothing is drawn or timed, PlayerPrefs
// live in memory, and the Android bridge only reports each call. Each report is printed and kept
// in StandIn.Reports, where a test can read it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class StandIn
	{
		public static readonly List<string> Reports = new List<string> ();

		public static void Report (string line)
		{
			Reports.Add (line);
			Console.WriteLine (line);
		}
	}

	public class GameObject
	{
		public string name;

		public GameObject (string name)
		{
			this.name = name;
		}

		public T AddComponent<T> () where T : MonoBehaviour, new ()
		{
			T component = new T ();
			component.gameObject = this;
			return component;
		}
	}

	public class MonoBehaviour
	{
		public GameObject gameObject;

		// Runs the routine through at once: a WaitForSeconds is not timed.
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) {
			}
		}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds (float seconds)
		{
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static bool HasKey (string key)
		{
			return values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			return values.TryGetValue (key, out object value) && value is int i ? i : 0;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static string GetString (string key)
		{
			return values.TryGetValue (key, out object value) && value is string s ? s : "";
		}

		public static void SetString (string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteKey (string key)
		{
			values.Remove (key);
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public static class Application
	{
		public static string persistentDataPath = "";
		public static string loadedLevelName = "";
		public static int loadedLevel;
		// Set by Quit, so the host's frame loop can stop.
		public static bool quitRequested;

		public static void LoadLevel (int index)
		{
			StandIn.Report ("Application.LoadLevel(" + index + ")");
		}

		public static void Quit ()
		{
			quitRequested = true;
			StandIn.Report ("Application.Quit()");
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		// The key the host releases in this frame; it sets it back to None after the frame.
		public static KeyCode releasedKey;

		public static bool GetKeyUp (KeyCode key)
		{
			return key == releasedKey;
		}
	}

	// The game's Android side is not here: a Java class or object is only its name, and each
	// call is reported with the class, the method and the arguments.
	public class AndroidJavaObject : IDisposable
	{
		protected string javaName;

		public AndroidJavaObject (string javaName)
		{
			this.javaName = javaName;
		}

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject
		{
			return (T)new AndroidJavaObject (javaName + "." + fieldName);
		}

		public void Call (string methodName, params object[] args)
		{
			StandIn.Report ("Android " + javaName + "." + methodName + "(" + string.Join (", ", args) + ")");
		}

		public void Dispose ()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className)
		{
		}
	}
}
