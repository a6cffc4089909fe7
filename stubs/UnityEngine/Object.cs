// Stand-in of the engine (the engine can't be had here): objects, their hierarchy and scripts,
// with only the members that the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// Copies the whole hierarchy of a GameObject with its components and their field values.
		public static T Instantiate<T> (T original) where T : Object
		{
			return (T)(Object)Engine.Copy ((GameObject)(Object)original);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate (original);
			Transform t = ((GameObject)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Takes effect at the end of the frame; null is passed over, as in the engine.
		public static void Destroy (Object obj)
		{
			if (obj != null)
				Engine.toDestroy.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b)
		{
			if (a is null || a.destroyed)
				return b is null || b.destroyed;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Object o && this == o;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeSelf = true;
		internal bool kept;

		public Transform transform { get; }

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Scripts of an object that was inactive get their Awake on its first activation.
		public void SetActive (bool value)
		{
			activeSelf = value;
			Engine.AwakeTree (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		// The components of this object and its descendants that are active.
		public T[] GetComponentsInChildren<T> ()
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		// The first active object of that name in what is loaded.
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public static void print (object message)
		{
			Debug.Log (message);
		}

		// Runs to the first yield at once; the rest goes on in the frames.
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.Resume (this, routine);
		}
	}

	// A child follows its parent's position and scale; the rotation is plain state.
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		internal Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return parent is null ? localPosition : parent.position + Vector3.Scale (parent.lossyScale, localPosition); }
			set { localPosition = parent is null ? value : Vector3.Divide (value - parent.position, parent.lossyScale); }
		}

		public Vector3 lossyScale {
			get { return parent is null ? localScale : Vector3.Scale (parent.lossyScale, localScale); }
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent (value); }
		}

		// Keeps the world position and scale, as the engine does.
		public void SetParent (Transform newParent)
		{
			Vector3 worldPosition = position;
			Vector3 worldScale = lossyScale;
			Attach (newParent);
			localScale = newParent is null ? worldScale : Vector3.Divide (worldScale, newParent.lossyScale);
			position = worldPosition;
		}

		internal void Attach (Transform newParent)
		{
			parentTransform?.children.Remove (this);
			parentTransform = newParent;
			newParent?.children.Add (this);
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// A direct child of that name, or null.
		public Transform FindChild (string name)
		{
			return children.Find (c => c.name == name);
		}
	}
}
