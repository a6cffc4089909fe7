// The host's part, which the engine would do: builds the three scenes with the objects and field
// values that the scripts find, runs frames on the simulated clock and turns typed commands into
// mouse input. Sprites and clips are blank placeholders that carry a name.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
	static readonly Dictionary<string, string> mouse = new Dictionary<string, string> {
		{ "click", "OnMouseDown" }, { "hover", "OnMouseOver" }, { "leave", "OnMouseExit" }
	};

	public static void Main ()
	{
		// Start loads and starts Title before any command is read, and the loop ends when input
		// ends and ReadLine returns null.
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Command (line);
	}

	// Registers the scenes in build order, loads Title and lets its scripts start.
	public static void Start ()
	{
		Engine.Reset ();
		Engine.AddScene ("Title", Title);
		Engine.AddScene ("Game", Game);
		Engine.AddScene ("End", End);
		SceneManager.LoadScene ("Title");
		// The first frame ends by loading Title, which builds its objects and sends Awake. The
		// second frame sends those scripts Start and then their first Update.
		Engine.Frame ();
		Engine.Frame ();
	}

	public static void Command (string line)
	{
		// Split with a count of 2 keeps everything after the first space as the name, so a name
		// may contain spaces. An empty line leaves words[0] empty and ends at "unknown command".
		string[] words = line.Trim ().Split (' ', 2);
		string name = words.Length > 1 ? words [1].Trim () : "";
		if (mouse.ContainsKey (words [0]) || words [0] == "show") {
			// Find passes over inactive objects, so a hidden object is reported as missing.
			GameObject target = GameObject.Find (name);
			if (target == null) {
				Console.WriteLine ("no active object named " + name);
			} else if (words [0] == "show") {
				Show (target, "");
			} else {
				// The message is only queued here, and the one frame after it delivers it. A scene
				// load that the message requests also happens at the end of that frame, so the
				// next command already sees the new scene.
				Engine.Mouse (target, mouse [words [0]]);
				Engine.Frame ();
			}
		} else if (words [0] == "wait" && float.TryParse (name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
			// Frames of 1/16 s run until the clock reaches the target, so a wait rounds up to
			// whole frames. "wait 1" runs 16 frames, "wait 0.1" runs two (0.0625 and 0.125 s) and
			// "wait 0" runs none.
			for (double end = Engine.time + seconds; Engine.time < end;)
				Engine.Frame ();
		} else if (line.Trim () == "gizmos") {
			Engine.DrawGizmos ();
		} else {
			Console.WriteLine ("unknown command: " + line);
		}
	}

	// One line an object, its children indented below it.
	static void Show (GameObject o, string indent)
	{
		// Position and scale are world values, printed with at most three decimals.
		string text = indent + o.name + (o.activeInHierarchy ? " active" : " inactive")
			+ " position " + o.transform.position + " scale " + o.transform.lossyScale;
		SpriteRenderer renderer = o.GetComponent<SpriteRenderer> ();
		if (renderer != null)
			text += " sprite " + (renderer.sprite?.name ?? "none") + " renderer " + (renderer.enabled ? "on" : "off");
		Collider2D collider = o.GetComponent<Collider2D> ();
		if (collider != null)
			text += " collider " + (collider.enabled ? "on" : "off");
		AudioSource audio = o.GetComponent<AudioSource> ();
		if (audio != null)
			text += " clip " + audio.clip?.name + (audio.isPlaying ? " playing" : " stopped");
		ParticleSystem particles = o.GetComponent<ParticleSystem> ();
		if (particles != null)
			text += particles.enableEmission ? " emitting" : " not emitting";
		Console.WriteLine (text);
		// Children are listed in the order they were attached.
		for (int i = 0; i < o.transform.childCount; i++)
			Show (o.transform.GetChild (i).gameObject, indent + "  ");
	}

	static void Title ()
	{
		GameObject start = Make ("start", null, 0, 0, "start_normal");
		LevelManager level = Clickable<LevelManager> (start);
		// startNormal is the very Sprite that the renderer shows, and startHover is a separate
		// one.
		level.startNormal = start.GetComponent<SpriteRenderer> ().sprite;
		level.startHover = Art ("start_hover");

		GameObject music = Make ("MusicPlayer");
		music.AddComponent<AudioSource> ();
		MusicPlayer player = music.AddComponent<MusicPlayer> ();
		player.menuClip = new AudioClip { name = "menu" };
		player.gameClip = new AudioClip { name = "game" };
	}

	static void Game ()
	{
		Sprite highlight = Art ("highlight");
		Sprite regular = Art ("regular");
		string[] palette = { "Earth", "Fire", "Water", "Spirit", "Magma", "Nature", "Mist", "Rainbow" };
		GameObject elements = Make ("theElements");
		for (int i = 0; i < palette.Length; i++) {
			string element = palette [i];
			// Elements sit at x = i - 3.5, so the eight run from -3.5 (Earth) to 3.5 (Rainbow) at
			// y 2, and each sprite is named after the lower-cased element.
			GameObject e = Make (element, elements, i - 3.5f, 2, element.ToLower ());
			elementSelect select = Clickable<elementSelect> (e);
			select.element = element;
			select.highlight = highlight;
			select.regular = regular;
			// The background becomes a child at its element's own world position.
			select.elementBackground = Make (element + "Background", e, e.transform.position.x, 2, "regular");
		}

		string[] boxNames = { "boxOne", "boxTwo", "boxThree" };
		var backgrounds = new GameObject[3];
		// The backgrounds are made before the boxes, so they come first in the object order that
		// Find and the frame loop walk. Box n and its background share x = 2n - 2, which gives -2,
		// 0 and 2 at y 0.
		for (int i = 0; i < 3; i++)
			backgrounds [i] = Make (boxNames [i] + "Background", null, 2 * i - 2, 0, "regular");
		for (int i = 0; i < 3; i++) {
			GameObject box = Make (boxNames [i], null, 2 * i - 2, 0);
			// The renderer has no sprite, so the box shows nothing until it is filled.
			box.AddComponent<SpriteRenderer> ();
			elementSelect select = Clickable<elementSelect> (box);
			select.isABox = true;
			select.highlight = highlight;
			select.regular = regular;
			// Every box gets all three backgrounds, not only its own.
			select.bgOne = backgrounds [0];
			select.bgTwo = backgrounds [1];
			select.bgThree = backgrounds [2];
		}

		GameObject memory = Make ("MemoryGame");
		memory.AddComponent<memoryGame> ();
		// The buttons sit at x -1.5, -0.5, 0.5 and 1.5 with y -1.5, and they are the only children
		// of MemoryGame.
		for (int i = 1; i <= 4; i++)
			Clickable<buttonClick> (Make ("button" + i, memory, i - 2.5f, -1.5f, "button" + i));

		GameObject star = Make ("star");
		butterfly maker = star.AddComponent<butterfly> ();
		GameObject template = Wings (Make ("defaultButterfly", star), "grey");
		summonButterfly summon = template.AddComponent<summonButterfly> ();
		summon.earthButterfly = Prefab ("earth", star);
		summon.fireButterfly = Prefab ("fire", star);
		summon.waterButterfly = Prefab ("water", star);
		summon.spiritButterfly = Prefab ("spirit", star);
		summon.magmaButterfly = Prefab ("magma", star);
		summon.natureButterfly = Prefab ("nature", star);
		summon.mistButterfly = Prefab ("mist", star);
		summon.rainbowButterfly = Prefab ("rainbow", star);
		maker.defaultButterfly = template;
		// Each cover hides its palette element until the recipe is made.
		maker.magmaBox = Make ("magmaBox", star, 0.5f, 2, "cover");
		// The covers take the last four palette slots. Nature is index 5, so 5 - 3.5 = 1.5, and
		// magmaBox at 0.5 matches Magma at index 4.
		maker.natureBox = Make ("natureBox", star, 1.5f, 2, "cover");
		maker.mistBox = Make ("mistBox", star, 2.5f, 2, "cover");
		maker.rainbowBox = Make ("rainbowBox", star, 3.5f, 2, "cover");
		maker.deadButterfly = Make ("dead_butterfly", star, 0, 0, "dead_butterfly");
		// A new ParticleSystem starts with emission off.
		maker.sparkles = Make ("sparkles", star).AddComponent<ParticleSystem> ();

		GameObject spots = Make ("locations");
		spots.AddComponent<locations> ();
		for (int i = 0; i < 6; i++) {
			// Spots 1–3 sit at x -4 and spots 4–6 at x 4, and y = 1 - i % 3 gives 1, 0 and -1 in
			// each column.
			GameObject spot = Make ("spot" + (i + 1), spots, i < 3 ? -4 : 4, 1 - i % 3);
			// Spots are roots, so this scale changes nothing else about their position.
			spot.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			Clickable<destroybutterfly> (spot);
		}

		Make ("GameScene").AddComponent<GameScene> ();
	}

	static void End ()
	{
		GameObject final = Make ("FinalCountdown");
		for (int i = 0; i < 6; i++)
			Make ("final" + (i + 1), final, 2 * (i % 3) - 2, i < 3 ? 1 : -1);
		// The script is added only after its six children exist.
		final.AddComponent<placeButtefly> ();

		GameObject replay = Make ("replay", null, 0, -2.5f, "replay_normal");
		LevelManager level = Clickable<LevelManager> (replay);
		level.startNormal = replay.GetComponent<SpriteRenderer> ().sprite;
		level.startHover = Art ("replay_hover");
	}

	/// <summary>
	/// The parent is set before the position, so x and y are world coordinates even for a child. A
	/// null sprite means the object gets no renderer at all.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0, float y = 0, string sprite = null)
	{
		var o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3 (x, y, 0);
		if (sprite != null)
			o.AddComponent<SpriteRenderer> ().sprite = Art (sprite);
		return o;
	}

	static Sprite Art (string name)
	{
		// Every call makes a new Sprite, so sprites can only be matched by name.
		return new Sprite { name = name };
	}

	static T Clickable<T> (GameObject o) where T : MonoBehaviour, new()
	{
		// The Collider2D is added because Engine.Frame delivers mouse messages only to objects
		// with an enabled one.
		o.AddComponent<Collider2D> ();
		return o.AddComponent<T> ();
	}

	// A butterfly: a right wing of three pieces and a left wing.
	static GameObject Wings (GameObject body, string art)
	{
		// The right wing is made first, so it is child 0 and left is child 1. Its pieces are
		// butterfly_1 to butterfly_3 with art_1 to art_3.
		GameObject right = Make ("right", body);
		for (int i = 1; i <= 3; i++)
			Make ("butterfly_" + i, right, 0, 0, art + "_" + i);
		Make ("left", body);
		return body;
	}

	// An element's butterfly, kept hidden: only its pieces' sprites are read.
	static GameObject Prefab (string element, GameObject parent)
	{
		GameObject prefab = Wings (Make (element + "Butterfly", parent), element);
		// Deactivating the object keeps Find from returning it and keeps the engine from sending
		// its scripts any messages.
		prefab.SetActive (false);
		return prefab;
	}
}
