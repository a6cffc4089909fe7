/*
 * Collects each child of this object, in hierarchy order, as a queue of butterfly placement spots.
 */
using UnityEngine;
using System.Collections.Generic;

public class locations : MonoBehaviour {
	public List<GameObject> buttLocation ;
	// Use this for initialization
	public void Start () {
		buttLocation = new List<GameObject> ();
		for (int i = 0; i< transform.childCount; i++) {
			buttLocation.Add (transform.GetChild (i).gameObject);
		}

	
	}
}
