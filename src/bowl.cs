using UnityEngine;

/// <summary>
/// Holds a bowl hover sprite set in the inspector.
/// </summary>
public class bowl : MonoBehaviour {

	public Sprite bowlhover;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
