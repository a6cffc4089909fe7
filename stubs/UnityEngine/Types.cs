// Stand-in of the engine (the engine can't be had here): values, plain components and static helpers
// with only the members that the game's scripts and the host call.
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		internal static Vector3 Divide (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x / b.x, a.y / b.y, a.z / b.z);
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity {
			get { return new Quaternion { w = 1 }; }
		}
	}

	// Blank placeholders of art and sound: they carry only a name.
	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public bool enabled = true;
	}

	public class Collider2D : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			System.Console.WriteLine (message);
		}
	}

	// The editor's drawing: each line is written out.
	public static class Gizmos
	{
		public static void DrawLine (Vector3 from, Vector3 to)
		{
			Debug.Log ("line " + from + " to " + to);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		// The maximum is left out.
		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Takes effect at the end of the frame.
		public static void LoadScene (string sceneName)
		{
			Engine.sceneToLoad = sceneName;
		}
	}
}
