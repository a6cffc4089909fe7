/*
 * Outlines, in the Scene view only, a width-by-height rectangle centred on this object at z = 0.
 */
using UnityEngine;

public class GameScene : MonoBehaviour {

	public float width = 10.0f;
	public float height = 5.0f;

	void OnDrawGizmos () 
	{
		// Defaults at the origin give x from -5 to 5 and y from -2.5 to 2.5.
		float left = transform.position.x - 0.5f * width;
		float right = transform.position.x + 0.5f * width;
		float bottom = transform.position.y - 0.5f * height;
		float top = transform.position.y + 0.5f * height;

		Gizmos.DrawLine (new Vector3 (left, bottom, 0),
		                new Vector3 (left, top, 0));
		Gizmos.DrawLine (new Vector3 (left, top, 0),
		                new Vector3 (right, top, 0));
		Gizmos.DrawLine (new Vector3 (right, top, 0),
		                new Vector3 (right, bottom, 0));
		Gizmos.DrawLine (new Vector3 (right, bottom, 0),
		                new Vector3 (left, bottom, 0));
	}
	
}
