/*
 * Lets the player pick an element icon, stored in a static selection shared by all instances, then
 * click one of three boxes to copy it into that box's static slot and sprite. Each box adds once
 * to the static elementCount, and at 3 Update starts the memory game; other scripts read the slots
 * when a butterfly is made.
 */
using UnityEngine;

public class elementSelect : MonoBehaviour {
	
	public string element;
	/// <summary>
	/// Static so that an icon click and a later box click, on different objects, see the same
	/// choice.
	/// </summary>
	static string selectedElement;
	public static string boxOneElement;
	public static string boxTwoElement;
	public static string boxThreeElement;
	public bool isABox;
	
	SpriteRenderer[] elementSprites;
	SpriteRenderer boxSprite;
	GameObject theElements;
	GameObject butterflyScript;
	butterfly b;
	GameObject bowlSprite;
	public GameObject butterfly;
	public Sprite highlight;
	public Sprite regular;

	public GameObject elementBackground;

	public GameObject bgOne;
	public GameObject bgTwo;
	public GameObject bgThree;

	/// <summary>
	/// Last icon clicked, so its background can be put back to regular when another icon is chosen.
	/// </summary>
	static GameObject prevObj;


	public bool moved;
	public bool clicked;
	public static int elementCount;
	
	// Use this for initialization
	void Start () {
		moved = false;
		clicked = false;
		theElements = GameObject.Find ("theElements");
		elementSprites = theElements.GetComponentsInChildren<SpriteRenderer> ();
		// Every instance zeroes the shared count when it starts.
		elementCount = 0;
		butterflyScript = GameObject.Find ("dead_butterfly");
		b = butterflyScript.GetComponent<butterfly> ();

		
	}
	private void Update(){
		//when 3 elements are selected start sequence game
		if (elementCount == 3) {
			GameObject mGame = GameObject.Find("MemoryGame");
			mGame.GetComponent<memoryGame> ().StartGame ();
			elementCount = 0;
		}
	}


	void OnMouseDown () {
		if (element != null && !isABox) {
			selectedElement = element;

			//highlighting
			SpriteRenderer ren = elementBackground.GetComponent<SpriteRenderer> ();
			ren.sprite = highlight;
			if (prevObj != null && selectedElement != prevObj.name) {
				GameObject prevBackground = prevObj.GetComponent <elementSelect> ().elementBackground;
				SpriteRenderer prevRen = prevBackground.GetComponent <SpriteRenderer> ();
				prevRen.sprite = regular;
			}
			prevObj = gameObject;

		}

		// A box click does nothing until some icon has been selected.
		if (isABox && selectedElement != null) {
			boxSprite = GetComponent<SpriteRenderer> ();

			//sets sprite of box to match with elements
			//highlights border of boxes
			string checkbox = gameObject.name;
			if (checkbox == "boxOne") {
				boxOneElement = selectedElement;
				SpriteRenderer ren = bgOne.GetComponent<SpriteRenderer> ();
				ren.sprite = highlight;
				// clicked lets a refilled box change its element without counting it again.
				if (!clicked) {
					elementCount++;
					print (elementCount);
					clicked = true;
				}

			}
			if (checkbox == "boxTwo"){
				boxTwoElement = selectedElement;
				SpriteRenderer ren = bgTwo.GetComponent<SpriteRenderer> ();
				ren.sprite = highlight;
				if (!clicked) {
					elementCount++;
					print (elementCount);
					clicked = true;
				}
			}
			if (checkbox == "boxThree") {
				boxThreeElement = selectedElement;
				SpriteRenderer ren = bgThree.GetComponent<SpriteRenderer> ();
				ren.sprite = highlight;
				if (!clicked) {
					elementCount++;
					print (elementCount);
					clicked = true;
				}
			}

			//sets sprite to clicked on element
			foreach (SpriteRenderer x in elementSprites) {
				if (x.name == selectedElement) {
					boxSprite.sprite = x.sprite;
				}
			}
		}
	}

	//reset background highlight and element selections
	public void reset()
	{
		//lose sprite of boxes
		boxSprite.sprite = null;

		//boolean for background highlight
		clicked = false;

		//regular backgrounds of element boxes
		SpriteRenderer ren = bgOne.GetComponent<SpriteRenderer> ();
		// Restores all three backgrounds from this one box; the static slot strings and
		// elementCount are left unchanged.
		ren.sprite = regular;
		SpriteRenderer ren2 = bgTwo.GetComponent<SpriteRenderer> ();
		ren2.sprite = regular;
		SpriteRenderer ren3 = bgThree.GetComponent<SpriteRenderer> ();
		ren3.sprite = regular;
	}


}
