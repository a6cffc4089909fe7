using UnityEngine;

/// <summary>
/// Sits on the cloned template. Right-wing piece N takes its sprite from the prefab of the Nth
/// chosen element.
/// </summary>
public class summonButterfly : MonoBehaviour {

	public GameObject fireButterfly;
	public GameObject waterButterfly;
	public GameObject earthButterfly;
	public GameObject spiritButterfly;
	public GameObject magmaButterfly;
	public GameObject natureButterfly;
	public GameObject mistButterfly;
	public GameObject rainbowButterfly;

	private GameObject rightWing;

	//each gameobject represents one butterflpart
	private GameObject butterflyOne;
	private GameObject butterflyTwo;
	private GameObject butterflyThree;

	//sprite renderer for each game object
	private SpriteRenderer butterflyOneSprite;
	private SpriteRenderer butterflyTwoSprite;
	private SpriteRenderer butterflyThreeSprite;

	public RuntimeAnimatorController butterflyAnimator; 

	void Awake()
	{
		// find right wing
		rightWing = transform.FindChild("right").gameObject;

		butterflyOne = rightWing.transform.FindChild ("butterfly_1").gameObject; // first right wing piece

		//obtains animal that's going to be placed into dark grey butterfly
		butterflyOneSprite = butterflyOne.GetComponent<SpriteRenderer>();

		butterflyTwo = rightWing.transform.FindChild("butterfly_2").gameObject;
		butterflyTwoSprite = butterflyTwo.GetComponent<SpriteRenderer>();

		butterflyThree = rightWing.transform.FindChild("butterfly_3").gameObject;
		butterflyThreeSprite = butterflyThree.GetComponent<SpriteRenderer>();

	}

	/// <summary>
	/// Each prefab needs a right child holding its butterfly_N piece. A null argument throws.
	/// </summary>
	private void makeButterfly(GameObject butterflyBG, GameObject butterflyDeco, GameObject butterflyEdge)
	{
		//finds animal
		var rightBG = butterflyBG.transform.FindChild("right").gameObject;
		var spriteBG = rightBG.transform.FindChild("butterfly_1").gameObject;
		var animalOne = spriteBG.GetComponent<SpriteRenderer>();

		//finds decorations
		var rightDeco = butterflyDeco.transform.FindChild("right").gameObject;
		var spriteDeco = rightDeco.transform.FindChild("butterfly_2").gameObject;
		var animalTwo = spriteDeco.GetComponent<SpriteRenderer>();

		//finds edge
		var rightEdge = butterflyEdge.transform.FindChild("right").gameObject;
		var spriteEdge = rightEdge.transform.FindChild("butterfly_3").gameObject;
		var animalThree = spriteEdge.GetComponent<SpriteRenderer>();

		//canvas (sprite renderer) that's going to change 3 times total because 3 wing pieces 
		butterflyOneSprite.sprite = animalOne.sprite;
		butterflyTwoSprite.sprite = animalTwo.sprite;
		butterflyThreeSprite.sprite = animalThree.sprite;

		//deep copies right wing of mist butterfly in scene to scene
		GameObject rightWingCopy = Instantiate(
			gameObject.transform.FindChild("right").gameObject, // right wing in butterflyPreview 
			new Vector3 (0,-0.93f,0), // position that I want to place butterfly at 
			Quaternion.identity); // how to rotate butterfly (which is none)

		//adds animal stuffs into butterfly base in main Scen
		GameObject leftWing = gameObject.transform.FindChild("left").gameObject;
		// SetParent keeps the world position, so the copy stays at y -0.93.
		rightWingCopy.transform.SetParent(leftWing.transform);
	}


	//how to make the butterfly
	public void makeButterfly(string elementOne, string elementTwo, string elementThree){
		//find the right one
		//BG
		GameObject butterflyBG = null;
		GameObject butterflyDeco = null;
		GameObject butterflyEdge = null;
		switch (elementOne) { 
		case  "Fire":
			butterflyBG = fireButterfly;
			break;
		case "Water":
			butterflyBG = waterButterfly;
			break;
		case "Earth":
			butterflyBG = earthButterfly;
			break;
		case  "Spirit":
			butterflyBG = spiritButterfly;
			break;
		case  "Magma":
			butterflyBG = magmaButterfly;
			break;
		case "Nature":
			butterflyBG = natureButterfly;
			break;
		case  "Mist":
			butterflyBG = mistButterfly;
			break;
		case "Rainbow":
			butterflyBG = rainbowButterfly;
			break;
		}

		//deco
		switch (elementTwo) { 
		case  "Fire":
			butterflyDeco = fireButterfly;
			break;
		case "Water":
			butterflyDeco = waterButterfly;
			break;
		case "Earth":
			butterflyDeco = earthButterfly;
			break;
		case  "Spirit":
			butterflyDeco = spiritButterfly;
			break;
		case  "Magma":
			butterflyDeco = magmaButterfly;
			break;
		case "Nature":
			butterflyDeco = natureButterfly;
			break;
		case  "Mist":
			butterflyDeco = mistButterfly;
			break;
		case "Rainbow":
			butterflyDeco = rainbowButterfly;
			break;
		}


		//edge
		switch (elementThree) { 
		case  "Fire":
			butterflyEdge = fireButterfly;
			break;
		case "Water":
			butterflyEdge = waterButterfly;
			break;
		case "Earth":
			butterflyEdge = earthButterfly;
			break;
		case  "Spirit":
			butterflyEdge = spiritButterfly;
			break;
		case  "Magma":
			butterflyEdge = magmaButterfly;
			break;
		case "Nature":
			butterflyEdge = natureButterfly;
			break;
		case  "Mist":
			butterflyEdge = mistButterfly;
			break;
		case "Rainbow":
			butterflyEdge = rainbowButterfly;
			break;
		}

		//make the butterfly
		makeButterfly (butterflyBG, butterflyDeco, butterflyEdge);
	}
}
