// The start: does the engine's part for the two scripts, as Unity would on a device. One game
// object holds both; each line of standard input is one frame, then Update and OnGUI run.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	public static MonoBehaviour[] scripts;

	public static void Main (string[] args)
	{
		Begin (args.Length > 0 ? args[0] : Directory.GetCurrentDirectory ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null)
			Frame (line);
	}

	public static void Begin (string folder)
	{
		Application.persistentDataPath = Directory.CreateDirectory (folder).FullName;
		GameObject game = new GameObject ("Main");
		scripts = new MonoBehaviour[] { game.AddComponent<LeaderboardScript_New> (), game.AddComponent<StartAppBackPlugin> () };
		foreach (MonoBehaviour script in scripts)
			Message (script, "Start");
	}

	/// <summary>
	/// One frame: "Escape" releases the back key; otherwise the first word names a method of
	/// either script, or a static one as Class.Method, and the other words are its arguments.
	/// </summary>
	public static void Frame (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (line == "Escape")
			Input.releasedKey = KeyCode.Escape;
		else if (words.Length > 0)
			Call (words[0], words.Skip (1).Select (word => word.Replace ("\\n", "\n")).ToArray ());
		foreach (MonoBehaviour script in scripts)
			Message (script, "Update");
		foreach (MonoBehaviour script in scripts)
			Message (script, "OnGUI");
		Input.releasedKey = KeyCode.None;
	}

	static void Message (MonoBehaviour script, string name)
	{
		MethodInfo method = script.GetType ().GetMethod (name, Any, Type.EmptyTypes);
		if (method != null)
			Run (name, () => method.Invoke (script, null));
	}

	// As Unity does, an exception in a call is printed and the frames go on.
	static void Run (string name, Action action)
	{
		try {
			action ();
		} catch (Exception e) {
			Console.WriteLine (name + ": " + (e.InnerException ?? e).Message);
		}
	}

	static void Call (string name, string[] args)
	{
		string[] parts = name.Split ('.');
		object target = null;
		MethodInfo method = null;
		if (parts.Length == 2) {
			Type type = new[] { typeof (PlayerPrefs).Assembly, typeof (LeaderboardScript_New).Assembly }
				.SelectMany (assembly => assembly.GetTypes ()).FirstOrDefault (t => t.Name == parts[0]);
			method = type == null ? null : Find (type, parts[1], args.Length);
		} else {
			target = scripts.FirstOrDefault (script => Find (script.GetType (), name, args.Length) != null);
			method = target == null ? null : Find (target.GetType (), name, args.Length);
		}
		if (method == null) {
			Console.WriteLine ("SendMessage " + name + " has no receiver!");
			return;
		}
		Run (name, () => {
			ParameterInfo[] parameters = method.GetParameters ();
			object[] values = args.Select ((arg, i) => Convert.ChangeType (arg, parameters[i].ParameterType)).ToArray ();
			object result = method.Invoke (target, values);
			if (result is IEnumerator routine)
				((MonoBehaviour)target).StartCoroutine (routine);
			else if (method.ReturnType != typeof (void))
				Console.WriteLine (result is Array array ? string.Join (",", array.Cast<object> ()) : result);
		});
	}

	static MethodInfo Find (Type type, string name, int count)
	{
		return type.GetMethods (Any).FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == count);
	}
}
