using UnityEngine;

public class destroybutterfly : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	void OnMouseDown()
	{
		// An empty spot is already queued.
		if (transform.childCount == 0) {
			return;
		}
		GameObject deco = gameObject.transform.GetChild (0).gameObject;
		Destroy (deco);

		GameObject locParent = GameObject.Find ("locations");
		locations loc = locParent.GetComponent<locations> ();

		// The freed spot goes to the end of the queue, so it is refilled only after every other
		// free spot.
		loc.buttLocation.Add (gameObject);

	}
	

}
