// Stand-in of the engine (the engine can't be had here): the loop that a host drives. It registers
// the scenes, runs frames on a simulated clock and passes mouse input on to the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// One frame of the simulated clock, in seconds.
		const float frameTime = 1f / 16;

		public static double time { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Object> toDestroy = new List<Object> ();
		internal static string sceneToLoad;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();
		static readonly List<(GameObject target, string message)> mouse = new List<(GameObject, string)> ();
		static bool building;

		// Forgets everything, for a new start of the host.
		public static void Reset ()
		{
			foreach (GameObject o in objects.ToList ())
				Remove (o);
			toDestroy.Clear ();
			scenes.Clear ();
			routines.Clear ();
			mouse.Clear ();
			sceneToLoad = null;
			time = 0;
		}

		// Scenes are registered in build order, each with the code that fills it.
		public static void AddScene (string name, Action build)
		{
			scenes.Add ((name, build));
		}

		// A click (OnMouseDown), hover (OnMouseOver) or leave (OnMouseExit), passed on in the next frame
		// while the object is active and has an enabled Collider2D.
		public static void Mouse (GameObject target, string message)
		{
			mouse.Add ((target, message));
		}

		public static void DrawGizmos ()
		{
			foreach (MonoBehaviour script in Scripts ())
				Send (script, "OnDrawGizmos");
		}

		public static void Frame ()
		{
			time += frameTime;
			foreach (MonoBehaviour script in Scripts ().Where (s => !s.started)) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (var (target, message) in mouse.ToList ()) {
				Collider2D collider = target.GetComponent<Collider2D> ();
				if (collider != null && collider.enabled && target.activeInHierarchy)
					foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour> ().ToList ())
						Send (script, message);
			}
			mouse.Clear ();
			foreach (MonoBehaviour script in Scripts ())
				if (script.started)
					Send (script, "Update");
			foreach (var r in routines.ToList ()) {
				if (r.wake <= time) {
					routines.Remove (r);
					if (r.owner != null)
						Resume (r.owner, r.routine);
				}
			}
			foreach (Object o in toDestroy.ToList ())
				Remove ((GameObject)o);
			toDestroy.Clear ();
			if (sceneToLoad != null)
				Load (sceneToLoad);
		}

		static void Load (string name)
		{
			sceneToLoad = null;
			int index = scenes.FindIndex (s => s.name == name);
			foreach (GameObject root in Roots ().Where (o => !o.kept))
				Remove (root);
			List<GameObject> kept = objects.ToList ();
			building = true;
			scenes [index].build ();
			building = false;
			foreach (GameObject root in Roots ())
				AwakeTree (root);
			foreach (GameObject o in kept)
				foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ())
					Send (script, "OnLevelWasLoaded", index);
		}

		static List<GameObject> Roots ()
		{
			return objects.Where (o => o.transform.parent is null).ToList ();
		}

		// The scripts of the active objects, in the order the objects were made.
		static List<MonoBehaviour> Scripts ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static void AwakeTree (GameObject o)
		{
			if (building || !o.activeInHierarchy)
				return;
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour> ().Where (s => !s.awoken).ToList ()) {
				script.awoken = true;
				Send (script, "Awake");
			}
			foreach (Transform child in o.transform.children.ToList ())
				AwakeTree (child.gameObject);
		}

		// Runs a routine to its next yield; a WaitForSeconds wakes it on the simulated clock.
		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			try {
				if (routine.MoveNext ())
					routines.Add ((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			} catch (Exception e) {
				Report (e);
			}
		}

		// Messages are called by name; an exception is written out and the frame goes on.
		static void Send (MonoBehaviour script, string message, params object[] args)
		{
			MethodInfo method = script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method is null || script.destroyed || !script.gameObject.activeInHierarchy)
				return;
			try {
				method.Invoke (script, args);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
		}

		static void Report (Exception e)
		{
			Console.WriteLine (e.GetType ().Name + ": " + e.Message);
		}

		static void Remove (GameObject o)
		{
			if (o.destroyed)
				return;
			o.transform.Attach (null);
			Destroyed (o);
		}

		static void Destroyed (GameObject o)
		{
			o.destroyed = true;
			objects.Remove (o);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children)
				Destroyed (child.gameObject);
		}

		internal static GameObject Copy (GameObject original)
		{
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Clone (original, map);
			copy.name = original.name + "(Clone)";
			copy.transform.localPosition = original.transform.position;
			foreach (var (from, to) in map)
				if (from is Component && !(from is Transform))
					CopyFields (from, to, map);
			AwakeTree (copy);
			return copy;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (original.name) { activeSelf = original.activeSelf };
			map [original] = copy;
			map [original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				var component = (Component)Activator.CreateInstance (c.GetType ());
				component.gameObject = copy;
				copy.components.Add (component);
				map [c] = component;
			}
			foreach (Transform child in original.transform.children)
				Clone (child.gameObject, map).transform.Attach (copy.transform);
			return copy;
		}

		// Field values are copied; those that point into the copied hierarchy point into the copy.
		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (from);
					if (value is Object o && map.TryGetValue (o, out Object mapped))
						value = mapped;
					field.SetValue (to, value);
				}
			}
		}
	}
}
