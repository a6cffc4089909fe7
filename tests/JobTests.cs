/*
 * Plays the game through Host.Command just as typed input would, then checks objects, sprites,
 * world positions and the scripts' fields. xUnit makes a new instance for every test, so the
 * constructor restarts the host at a started Title scene each time. The helpers build on one
 * another. Fill chooses and places three elements, and Win fills the boxes and clicks back the
 * memory sequence. Pin wins and then waits for the pinning, and PlayToEnd pins six butterflies.
 * All engine state is static, so each test relies on that fresh start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One test a job of the game, played through the example's scenes with the commands a player types.
public class JobTests
{
	/// <summary>
	/// Box names in the order Fill uses them.
	/// </summary>
	static readonly string[] boxes = { "boxOne", "boxTwo", "boxThree" };

	/// <summary>
	/// Const and readonly static fields are left alone. Every other static field in the assembly
	/// that holds butterfly returns to 0, false or null, so values such as
	/// elementSelect.elementCount begin at 0.
	/// </summary>
	public JobTests ()
	{
		// As in a new run of the program, the scripts' static fields start empty.
		foreach (FieldInfo field in typeof (butterfly).Assembly.GetTypes ().SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!field.IsLiteral && !field.IsInitOnly)
				field.SetValue (null, field.FieldType.IsValueType ? Activator.CreateInstance (field.FieldType) : null);
		// Engine.Reset inside Start drops the previous test's objects, routines and queued input.
		Host.Start ();
	}

	/// <summary>
	/// Each command goes through Host.Command, so every click costs one frame.
	/// </summary>
	static void Play (params string[] commands)
	{
		foreach (string command in commands)
			Host.Command (command);
	}

	static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	static string Sprite (string name)
	{
		// This throws if the object is inactive or missing, since Find then returns null. A
		// renderer without a sprite gives null.
		return Find (name).GetComponent<SpriteRenderer> ().sprite?.name;
	}

	static float X (string name)
	{
		return Find (name).transform.position.x;
	}

	// The memory buttons now shown.
	static List<string> Shown ()
	{
		// Children 0 to 3 of MemoryGame are button1 to button4 in the order Host made them. A
		// button counts as shown while its renderer is enabled.
		Transform memory = Find ("MemoryGame").transform;
		return Enumerable.Range (0, 4).Select (memory.GetChild).Where (b => b.GetComponent<SpriteRenderer> ().enabled).Select (b => b.name).ToList ();
	}

	static void Fill (string one, string two, string three)
	{
		// Each element is chosen and then placed, so box n holds the nth element.
		Play ("click " + one, "click boxOne", "click " + two, "click boxTwo", "click " + three, "click boxThree");
	}

	// Fills the boxes, watches the sequence and clicks it back.
	static void Win (string one, string two, string three)
	{
		Fill (one, two, three);
		var order = new List<string> ();
		// Single fails unless exactly one button shows, so this also checks that the sequence
		// shows one button at a time, one per second, across four seconds.
		for (int i = 0; i < 4; i++) {
			order.Add (Shown ().Single ());
			Play ("wait 1");
		}
		foreach (string button in order)
			Play ("click " + button);
	}

	// Wins rounds and lets each butterfly be pinned.
	static void Pin (int rounds)
	{
		for (int i = 0; i < rounds; i++) {
			Win ("Fire", "Water", "Earth");
			// Two seconds is enough for the new butterfly to be pinned, as
			// ButterflyIsPinnedAndTheSixthLeadsToTheEnd measures.
			Play ("wait 2");
		}
	}

	// Six pinned butterflies, then the End scene's first frame.
	static void PlayToEnd ()
	{
		Play ("click start");
		Pin (6);
		// 0.1 s runs two frames, moving the clock 0.0625 and then 0.125 s on.
		Play ("wait 0.1");
	}

	static List<string> Printed (params string[] commands)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Play (commands);
		} finally {
			// The console is restored even if a command throws, so later tests print normally.
			Console.SetOut (console);
		}
		// Blank entries are dropped, leaving one entry for each printed line.
		return output.ToString ().Split ('\n', StringSplitOptions.RemoveEmptyEntries).ToList ();
	}

	[Fact]
	public void StartButtonSwapsSpritesAndLoadsGame ()
	{
		Play ("hover start");
		Assert.Equal ("start_hover", Sprite ("start"));
		Play ("leave start");
		Assert.Equal ("start_normal", Sprite ("start"));
		Play ("click start");
		// The start object is already gone because Game loads at the end of the click's own frame.
		Assert.Null (Find ("start"));
		Assert.NotNull (Find ("theElements"));
	}

	[Fact]
	public void MusicFollowsTheScenesWithOnePlayer ()
	{
		AudioSource music = Find ("MusicPlayer").GetComponent<AudioSource> ();
		Assert.Equal (("menu", true, true), (music.clip.name, music.loop, music.isPlaying));
		Play ("click start");
		// The same AudioSource is read after each load.
		Assert.Equal (("game", true), (music.clip.name, music.isPlaying));
		PlayToEnd ();
		Assert.Equal (("menu", true), (music.clip.name, music.isPlaying));
		Play ("click replay", "wait 0.1");
		Assert.Equal (("menu", true), (music.clip.name, music.isPlaying));
		// The copy that came with the new Title is gone: with the first player hidden, none is left.
		music.gameObject.SetActive (false);
		Assert.Null (Find ("MusicPlayer"));
	}

	[Fact]
	public void ChoosingAnElementMovesTheHighlight ()
	{
		Play ("click start", "click Fire");
		Assert.Equal ("highlight", Sprite ("FireBackground"));
		Play ("click Water");
		Assert.Equal ("highlight", Sprite ("WaterBackground"));
		Assert.Equal ("regular", Sprite ("FireBackground"));
	}

	[Fact]
	public void FillingABoxRecordsTheElementOnce ()
	{
		Play ("click start", "click boxOne");
		Assert.Null (Sprite ("boxOne"));
		Assert.Equal ("regular", Sprite ("boxOneBackground"));
		// Clicking a box with no element chosen leaves the count at 0.
		Assert.Equal (0, elementSelect.elementCount);

		Play ("click Fire", "click boxOne");
		Assert.Equal ("Fire", elementSelect.boxOneElement);
		Assert.Equal ("fire", Sprite ("boxOne"));
		Assert.Equal ("highlight", Sprite ("boxOneBackground"));

		Play ("click Water", "click boxOne");
		Assert.Equal ("water", Sprite ("boxOne"));
		// Refilling a box replaces its sprite, but the count stays at 1.
		Assert.Equal (1, elementSelect.elementCount);
	}

	[Fact]
	public void SequenceShowsEachButtonOnceBeforeAnyAnswers ()
	{
		Play ("click start");
		Fill ("Fire", "Water", "Earth");
		var order = new List<string> ();
		for (int i = 0; i < 4; i++) {
			order.Add (Shown ().Single ());
			// A wrong click would lose the round and empty the boxes, but no button answers yet.
			Play ("click " + (order [i] == "button1" ? "button2" : "button1"), "wait 1");
			// Box one still holds fire after each ignored click.
			Assert.Equal ("fire", Sprite ("boxOne"));
		}
		// Sorting the names shows that each of the four buttons appeared exactly once.
		Assert.Equal (new[] { "button1", "button2", "button3", "button4" }, order.OrderBy (b => b));
		Assert.Empty (Shown ());
		Assert.All (order, b => Assert.True (Find (b).GetComponent<Collider2D> ().enabled));
	}

	[Fact]
	public void WrongClickLosesAndTheRightOrderWins ()
	{
		Play ("click start");
		// No round yet: a button click is ignored.
		Assert.Empty (Printed ("click button1"));
		Fill ("Fire", "Water", "Earth");
		// The chosen button differs from the first one shown, so it is the wrong first answer.
		string wrong = Shown ().Single () == "button1" ? "button2" : "button1";
		// "wait 4" runs 64 frames, letting the whole sequence finish before the click.
		Play ("wait 4", "click " + wrong);
		foreach (string box in boxes) {
			Assert.Null (Sprite (box));
			Assert.Equal ("regular", Sprite (box + "Background"));
		}
		// After the loss, the clicked button stays shown for one second.
		Assert.Equal (new[] { wrong }, Shown ());
		Play ("wait 1");
		Assert.Empty (Shown ());
		// The buttons left after the loss answer no click and stay hidden.
		Assert.Empty (Printed ("click " + (wrong == "button3" ? "button4" : "button3")));
		Assert.Empty (Shown ());

		// A new round can still be won after a loss.
		Win ("Fire", "Water", "Earth");
		Assert.NotNull (Find ("defaultButterfly(Clone)"));
	}

	[Fact]
	public void RecipesUnlockTheirElementOnce ()
	{
		// The two frames send Start to the Game scene's scripts before the maker is read.
		Play ("click start", "wait 0.1");
		butterfly maker = Find ("star").GetComponent<butterfly> ();
		Assert.Equal ("Magma", maker.GetCombinedElement ("Spirit", "Earth", "Fire"));
		Assert.Equal ("Nature", maker.GetCombinedElement ("Water", "Spirit", "Earth"));
		Assert.Equal ("Mist", maker.GetCombinedElement ("Fire", "Water", "Spirit"));
		Assert.Equal ("Rainbow", maker.GetCombinedElement ("Mist", "Magma", "Nature"));
		// Three elements that match no recipe give "no element".
		Assert.Equal ("no element", maker.GetCombinedElement ("Earth", "Earth", "Fire"));

		float cover = X ("magmaBox");
		// Earth, Fire and Spirit is the Magma recipe in another order, and it moves the cover from
		// 0.5 to 3.277.
		Win ("Earth", "Fire", "Spirit");
		Assert.Equal (cover + 2.777f, X ("magmaBox"));
		Play ("wait 2");
		Win ("Spirit", "Fire", "Earth");
		// Winning Magma a second time leaves the cover where it is.
		Assert.Equal (cover + 2.777f, X ("magmaBox"));
	}

	[Fact]
	public void WinMakesAButterflyFromTheThreeBoxes ()
	{
		Play ("click start");
		string[] covers = { "magmaBox", "natureBox", "mistBox", "rainbowBox" };
		List<float> before = covers.Select (X).ToList ();
		Win ("Fire", "Water", "Earth");

		GameObject made = Find ("defaultButterfly(Clone)");
		// The left wing's first child is a copy of the right wing.
		Transform copy = made.transform.FindChild ("left").GetChild (0);
		Assert.Equal ("right(Clone)", copy.name);
		Assert.Equal (-0.93f, copy.position.y);
		foreach (Transform wing in new[] { made.transform.FindChild ("right"), copy })
			Assert.Equal (new[] { "fire_1", "water_2", "earth_3" }, Enumerable.Range (0, 3).Select (i => wing.GetChild (i).GetComponent<SpriteRenderer> ().sprite.name));
		Assert.True (Find ("sparkles").GetComponent<ParticleSystem> ().enableEmission);
		Assert.Null (Find ("dead_butterfly"));
		foreach (string box in boxes) {
			Assert.Null (Sprite (box));
			Assert.Equal ("regular", Sprite (box + "Background"));
		}
		// No recipe: no cover moves.
		Assert.Equal (before, covers.Select (X));
	}

	[Fact]
	public void ButterflyIsPinnedAndTheSixthLeadsToTheEnd ()
	{
		Play ("click start");
		Win ("Fire", "Water", "Earth");
		Transform made = Find ("defaultButterfly(Clone)").transform;
		// Waiting 1.9 s runs 31 frames (1.9375 s), and the next 0.1 s adds two more (2.0625 s in
		// all). The pin falls between these two checks.
		Play ("wait 1.9");
		Assert.Null (made.parent);
		Play ("wait 0.1");
		Transform spot = Find ("spot1").transform;
		Assert.Same (spot, made.parent);
		// The butterfly keeps the spot's world position and scale.
		Assert.Equal (spot.position, made.position);
		Assert.Equal (spot.lossyScale, made.lossyScale);
		Assert.False (Find ("sparkles").GetComponent<ParticleSystem> ().enableEmission);
		Assert.NotNull (Find ("dead_butterfly"));

		// Five more pins make six, and the sixth loads End. There, locations is still found, with
		// one butterfly on each spot.
		Pin (5);
		Assert.NotNull (Find ("FinalCountdown"));
		Transform spots = Find ("locations").transform;
		Assert.All (Enumerable.Range (0, 6), i => Assert.Equal (1, spots.GetChild (i).childCount));
	}

	[Fact]
	public void FreedSpotIsFilledAfterTheOtherFreeOnes ()
	{
		Play ("click start");
		Pin (2);
		// Clicking a pinned spot frees it.
		Play ("click spot1");
		Assert.Equal (0, Find ("spot1").transform.childCount);
		Pin (1);
		Assert.Equal (0, Find ("spot1").transform.childCount);
		Assert.Equal (1, Find ("spot3").transform.childCount);
		// The freed spot1 joins the end of the free list, after spot4–6, so the next pin goes to
		// spot3.
		Assert.Equal (new[] { "spot4", "spot5", "spot6", "spot1" }, Find ("locations").GetComponent<locations> ().buttLocation.Select (s => s.name));
	}

	[Fact]
	public void EndScreenLaysOutTheSixSpots ()
	{
		PlayToEnd ();
		Transform final = Find ("FinalCountdown").transform;
		Transform spots = Find ("locations").transform;
		for (int i = 0; i < 6; i++) {
			Transform spot = spots.GetChild (i);
			// Each spot moves to its final's position with its butterfly on it, at local scale
			// 0.8.
			Assert.Equal (final.GetChild (i).position, spot.position);
			Assert.Equal (spot.position, spot.GetChild (0).position);
			Assert.Equal (new Vector3 (0.8f, 0.8f, 0.8f), spot.localScale);
		}
	}

	[Fact]
	public void ReplayStartsWithSixFreeSpots ()
	{
		PlayToEnd ();
		Play ("click replay");
		// Replay returns to Title, and locations is no longer found.
		Assert.Null (Find ("locations"));
		Assert.NotNull (Find ("start"));
		Play ("click start", "wait 0.1");
		Transform spots = Find ("locations").transform;
		// A new Game offers six free, empty spots.
		Assert.Equal (6, spots.GetComponent<locations> ().buttLocation.Count);
		Assert.All (Enumerable.Range (0, 6), i => Assert.Equal (0, spots.GetChild (i).childCount));
	}

	[Fact]
	public void GizmosOutlineThePlayArea ()
	{
		Play ("click start");
		// The four lines outline the rectangle from (-5, -2.5) to (5, 2.5): left edge up, top,
		// right edge down, then bottom.
		Assert.Equal (new[] {
			"line (-5, -2.5, 0) to (-5, 2.5, 0)",
			"line (-5, 2.5, 0) to (5, 2.5, 0)",
			"line (5, 2.5, 0) to (5, -2.5, 0)",
			"line (5, -2.5, 0) to (-5, -2.5, 0)"
		}, Printed ("gizmos"));
	}

	[Fact]
	public void MistypedCommandsAndUnknownNamesSaySo ()
	{
		// "jump" is not a command, and Fire is not loaded while Title is shown.
		Assert.Equal (new[] { "unknown command: jump start", "no active object named Fire" }, Printed ("jump start", "click Fire"));
	}
}
