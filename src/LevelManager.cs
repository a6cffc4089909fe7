/*
 * Loads scenes when an object named start or replay is clicked and swaps its sprite while the
 * pointer hovers over it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour 
{
	public Sprite startHover;
	public Sprite startNormal;


	public void LoadLevel(string name)
	{
		SceneManager.LoadScene (name);
	}
	void OnMouseDown()
	{
		if (gameObject.name == "start") {
			LoadLevel ("Game");
		} 
		if (gameObject.name == "replay") {
			GameObject locParent = GameObject.Find ("locations");

			// The locations object survives scene loads, so it is destroyed here before returning
			// to Title.
			Destroy (locParent);

			LoadLevel ("Title");
		}
	}
	void OnMouseOver()
	{
		SpriteRenderer ren = gameObject.transform.GetComponent<SpriteRenderer> ();
		ren.sprite = startHover;
	}
	void OnMouseExit()
	{
		SpriteRenderer ren = gameObject.transform.GetComponent<SpriteRenderer> ();
		ren.sprite = startNormal;
	}

}
