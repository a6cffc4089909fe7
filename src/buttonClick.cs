/*
 * Passes a clicked button to the parent's memoryGame, then shows it and blocks repeat clicks.
 */
using UnityEngine;

public class buttonClick : MonoBehaviour {

	void OnMouseDown()
	{
		transform.parent.gameObject.GetComponent<memoryGame> ().OnButtonClick (this.gameObject);

		//button visibility
		GetComponent<Collider2D> ().enabled = false;
		GetComponent<SpriteRenderer> ().enabled = true;


	}

}
