using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class memoryGame : MonoBehaviour {

	List<GameObject> buttons;

	public float speed = 1.0f;

	//shuffle buttons in random order
	public void Shuffle (List<GameObject> list)
	{
		int n = list.Count;
		while (n > 1) 
		{
			n--;
			// The int Range maximum is exclusive, so k falls in 0..n, which gives every order an
			// equal chance.
			int k = UnityEngine.Random.Range (0, n + 1);
			GameObject value = list [k];
			list [k] = list [n];
			list [n] = value;
		}

	}

	// Use this for initialization
	void Awake () {
		buttons = new List<GameObject>();


	}


	//after 3 elements are selected
	public void StartGame(){

		//list of button
		for (int i = 0; i < transform.childCount; i++) {
			//get box
			buttons.Add(transform.GetChild(i).gameObject);
		}

		//each click reveal next item in list

		Shuffle (buttons);

		//set all buttons inactive
		foreach(GameObject button in buttons)
		{
			button.GetComponent<SpriteRenderer> ().enabled = false;
			button.GetComponent<Collider2D> ().enabled = false;
		}

		//show buttons in random order
		StartCoroutine (showButtonOrder ());


	}


	//shows random sequence of buttons
	IEnumerator showButtonOrder(){
		int currentButton = 0;

		//show buttons one at a time
		while (currentButton < buttons.Count) {
			// Each button shows for speed seconds. With 4 buttons and speed 1, the sequence takes
			// 4 seconds.
			buttons [currentButton].GetComponent<SpriteRenderer> ().enabled = true;
			yield return new WaitForSeconds (speed);
			buttons[currentButton].GetComponent<SpriteRenderer> ().enabled = false; 
			currentButton++;
		}

		//make buttons clickable after animation
		foreach (GameObject button in buttons) {
			// Colliders stay off until the whole sequence has played, so early clicks are ignored.
			button.GetComponent<Collider2D> ().enabled = true;
		}


	}


	//hide buttons after game
	IEnumerator HideButtons()
	{
		yield return new WaitForSeconds (1.0f);

		for (int i = 0; i <transform.childCount; i++) {
			GameObject button = transform.GetChild (i).gameObject;
			button.GetComponent<SpriteRenderer> ().enabled = false;
		}


	}

	//check clicked button against sequence
	public void OnButtonClick(GameObject button)
	{
		// No sequence is running: before the first round or after one ends.
		if (buttons.Count == 0) {
			return;
		}
		//if right button clicked
		if (buttons[0] == button) {
			buttons.RemoveAt (0);
			if (buttons.Count == 0) {
				OnGameWin ();
			}
		} else  {
			// One wrong click ends the round.
			OnGameLose ();
		}


	}



	//what happens when game is won
	void OnGameWin(){
		StartCoroutine (HideButtons ());
		GameObject b = GameObject.Find ("star");
		butterfly butSpawn =b.GetComponent<butterfly>();
		butSpawn.CreateButterfly ();

		elementSelect.elementCount = 0;

	}

	//reset game if game is lost
	void OnGameLose(){

		//reset element choice
		GameObject one = GameObject.Find ("boxOne");
		elementSelect elementOne = one.GetComponent<elementSelect> ();
		elementOne.reset ();
		GameObject two = GameObject.Find ("boxTwo");
		elementSelect elementTwo = two.GetComponent<elementSelect> ();
		elementTwo.reset ();
		GameObject three = GameObject.Find ("boxThree");
		elementSelect elementThree = three.GetComponent<elementSelect> ();
		elementThree.reset ();

		StartCoroutine (HideButtons ());
		// The buttons left in the sequence answer no more clicks.
		foreach (GameObject button in buttons) {
			button.GetComponent<Collider2D> ().enabled = false;
		}
		// Clearing lets the next StartGame rebuild the sequence from all children.
		buttons.Clear ();

		elementSelect.elementCount = 0;
		print ("lose " + elementSelect.elementCount);


	}
}
