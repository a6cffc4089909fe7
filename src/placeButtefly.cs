using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out the six pinned butterflies on the end screen. It depends on the "locations" object that
/// butterfly.MoveButterfly carried over with DontDestroyOnLoad.
/// </summary>
public class placeButtefly : MonoBehaviour {
	public List<GameObject> finalLocation;
	public List<GameObject> butterflyLocation ;

	GameObject butterflyParent;
	GameObject pointLocations;

	// Use this for initialization
	void Start () {
		finalLocation = new List<GameObject>();
		butterflyLocation = new List<GameObject> ();
		pointLocations = GameObject.Find ("FinalCountdown");

		//finds final locations for butterfly to  go and destroyed butterfly decorations
		for (int i = 0; i < pointLocations.transform.childCount; i++) {
			finalLocation.Add (pointLocations.transform.GetChild (i).gameObject);
		}

		//finds locations of destroyed butterfly 
		butterflyParent = GameObject.Find ("locations");
		// The child order of locations decides which butterfly lands on which final spot.
		for (int i = 0; i < butterflyParent.transform.childCount; i++) {
			butterflyLocation.Add (butterflyParent.transform.GetChild (i).gameObject);
		}


		// Indexes 0 to 5 are fixed, so both lists need at least six entries or this throws.
		Vector3 butOne = finalLocation [0].transform.position;
		Vector3 butTwo = finalLocation [1].transform.position;
		Vector3 butThree = finalLocation [2].transform.position;
		Vector3 butFour = finalLocation [3].transform.position;
		Vector3 butFive = finalLocation [4].transform.position;
		Vector3 butSix = finalLocation [5].transform.position;




		//place first destroyed butterfly
		butterflyLocation[0].transform.position = butOne;
		// Entry i of locations moves onto final spot i and is shrunk to 0.8 scale, along with the
		// butterfly parented under it.
		butterflyLocation [0].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		//place second destroyed butterfly
		butterflyLocation[1].transform.position = butTwo;
		butterflyLocation [1].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		//place third destroyed butterfly
		butterflyLocation[2].transform.position = butThree;
		butterflyLocation [2].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		//place fourth destroyed butterfly
		butterflyLocation[3].transform.position = butFour;
		butterflyLocation [3].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		//place fifth destroyed butterfly
		butterflyLocation[4].transform.position = butFive;
		butterflyLocation [4].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);

		//place sixth destroyed butterfly
		butterflyLocation[5].transform.position = butSix;
		butterflyLocation [5].transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);


	}

}
