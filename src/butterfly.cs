using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class butterfly : MonoBehaviour {

	string leftbox;
	string rightbox;

	public GameObject defaultButterfly;

	//8 types of animated butterflies including secret one
	public GameObject magmaBox;
	public GameObject natureBox;
	public GameObject earthBox;
	public GameObject fireBox;
	public GameObject spiritBox;
	public GameObject waterBox;
	public GameObject mistBox;
	public GameObject rainbowBox;
	public GameObject deadButterfly;

	GameObject newButterfly;
	public ParticleSystem sparkles;

	/// <summary>
	/// Each element is one bit, so a set of elements ORs into one code. Order and repeats do not
	/// matter.
	/// </summary>
	public enum Element {Earth=1,Fire=2, Water = 4, Spirit = 8, Magma = 16, Nature=32, Rainbow=64, Mist = 128};
	private Dictionary<uint, string> elementMap;
	private Dictionary<string, GameObject> boxElements;


	

	// Use this for initialization
	void Start () {


		//gets element position in binary
		elementMap = new Dictionary<uint, string>();
		boxElements = new Dictionary<string, GameObject> ();

		//4 types of combinations
		uint magmaCode = (uint)Element.Earth | (uint)Element.Fire | (uint)Element.Spirit;
		elementMap[magmaCode] = "Magma"; 

		// 1 + 4 + 8 = 13.
		uint natureCode = (uint)Element.Earth | (uint)Element.Water | (uint)Element.Spirit;
		elementMap [natureCode] = "Nature";

		// 2 + 4 + 8 = 14.
		uint mistCode = (uint)Element.Fire | (uint)Element.Water | (uint)Element.Spirit;
		elementMap [mistCode] = "Mist";

		// 16 + 32 + 128 = 176, so Rainbow needs Magma, Nature and Mist together.
		uint rainbowCode = (uint)Element.Magma | (uint)Element.Nature | (uint)Element.Mist;
		elementMap [rainbowCode] = "Rainbow";
		

		//indiviual butterflyboxes
		boxElements ["Magma"] = magmaBox;
		boxElements ["Mist"] = mistBox;
		boxElements ["Nature"] = natureBox;
		boxElements ["Rainbow"] = rainbowBox;

		//deactivate base butterfly
		defaultButterfly.SetActive (false);



	}


	//get which box is combined (retrieve correct dictionary to show butterfly box) + what deco they have
	public string GetCombinedElement(string one, string two, string three){

		// Duplicates collapse: Earth, Earth, Fire gives 3, which matches no recipe. There is no
		// Rainbow check, so a Rainbow input adds no bit.
		uint combinedCode = 0;

		if (one == "Earth" || two == "Earth" || three == "Earth") {
			combinedCode = combinedCode | (uint)Element.Earth;
		}
		if (one == "Fire" || two == "Fire" || three == "Fire") {
			combinedCode = combinedCode | (uint)Element.Fire;
		}
		if (one == "Water" || two == "Water" || three == "Water") {
			combinedCode = combinedCode | (uint)Element.Water;
		}
		if (one == "Spirit" || two == "Spirit" || three == "Spirit") {
			combinedCode = combinedCode | (uint)Element.Spirit;
		}
		if (one == "Magma" || two == "Magma" || three == "Magma") {
			combinedCode = combinedCode | (uint)Element.Magma;
		}
		if (one == "Nature" || two == "Nature" || three == "Nature") {
			combinedCode = combinedCode | (uint)Element.Nature;
		}
		if (one == "Mist" || two == "Mist" || three == "Mist") {
			combinedCode = combinedCode | (uint)Element.Mist;
		}

		print ("this element thing = " + combinedCode);

		if (elementMap.ContainsKey (combinedCode)) {
			return elementMap [combinedCode];
		}
		// Every set outside the four recipes ends here, and this string has no entry in
		// boxElements.
		return "no element";

	}



	/// <summary>
	/// Runs after a won memory round. It clones the hidden template, dresses it from the three
	/// chosen elements and pins it two seconds later.
	/// </summary>
	public void CreateButterfly()
	{
		//deactivate dead butterfly
		deadButterfly.SetActive (false);

		//deep copy default butterflybox
		newButterfly = Instantiate (defaultButterfly);
		//activate butterfly box
		newButterfly.SetActive (true);


		//gets element combo
		string combo = GetCombinedElement (elementSelect.boxOneElement, elementSelect.boxTwoElement, elementSelect.boxThreeElement);
		//butterfly box decorations matches

		print (combo);

		// Only recipe results have a box to move. A butterfly is still made for any combo.
		if (boxElements.ContainsKey (combo)) {
			Debug.Log ("Making active: " + combo);

			//find game object of matched element
			GameObject elementBoxBG = GameObject.Find (combo);

			bool isMoved = elementBoxBG.GetComponent<elementSelect> ().moved; 
			//move if not moved yet
			if (!isMoved) {
				//move combo element out of the way
				Vector3 position = boxElements [combo].transform.position;
				position.x += 2.777f;
				boxElements [combo].transform.position = position;

				//make moved true
				elementBoxBG.GetComponent<elementSelect> ().moved = true;
			}
		} 

		//make butterfly with correct decos
		newButterfly.GetComponent<summonButterfly>().makeButterfly(elementSelect.boxOneElement, 
			elementSelect.boxTwoElement, 
			elementSelect.boxThreeElement);



		//Pixie dust
		sparkles.enableEmission = true;

		//waits 2 seconds then moves butterfly
		StartCoroutine (waitSec ());

		//reset element boxes
		GameObject one = GameObject.Find ("boxOne");
		elementSelect elementOne = one.GetComponent<elementSelect> ();
		elementOne.reset ();
		GameObject two = GameObject.Find ("boxTwo");
		elementSelect elementTwo = two.GetComponent<elementSelect> ();
		elementTwo.reset ();
		GameObject three = GameObject.Find ("boxThree");
		elementSelect elementThree = three.GetComponent<elementSelect> ();
		elementThree.reset ();


	}

	//wait it moves so animation can happen first
	public IEnumerator waitSec(){
		yield return new WaitForSeconds (2.0f);
		MoveButterfly ();
	}


	//moves butterfly to correct location
	void MoveButterfly (){

		GameObject bLocation = GameObject.Find ("locations");
		locations loc = bLocation.GetComponent<locations> ();

		//move butterfly to correcr location
		newButterfly.transform.position = loc.buttLocation [0].transform.position;
		newButterfly.transform.localScale = loc.buttLocation [0].transform.localScale;
		newButterfly.transform.rotation = loc.buttLocation [0].transform.rotation;
		// Parenting under the spot makes the butterfly travel with locations when that object
		// survives the scene change.
		newButterfly.transform.parent = loc.buttLocation [0].transform;

		//remove first location in list
		loc.buttLocation.RemoveAt (0);
		//load the end if you're at the end
		if (loc.buttLocation.Count == 0) {
			// LoadScene takes effect at the end of the frame, so marking locations persistent on
			// the next line still carries it into End.
			SceneManager.LoadScene("End");
			DontDestroyOnLoad (bLocation);
		}

		//stop pixie dust 
		sparkles.enableEmission = false; 
		//reactivate dead butterfly
		deadButterfly.SetActive (true);
	}
}
