/*
 * At start, shifts by moveOffset when the rounded screen aspect equals the rounded aspectMove
 * ratio.
 */
using UnityEngine;

public class DockToSide : MonoBehaviour {
	
	public Vector3 moveOffset;
	public Vector2 aspectMove;

	// Use this for initialization
	void Start () {
		float aspect= (float)Screen.width/(float)Screen.height;
		if (Mathf.Round(aspect) == Mathf.Round (aspectMove.x / aspectMove.y)) 
		{
			transform.position += moveOffset;
		}
	}
}
