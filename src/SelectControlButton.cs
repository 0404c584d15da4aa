/*
 * A click plays its sound, moves the marker to this button plus offset, and stores its control
 * scheme in PlayerInfo, where InputCtrl reads it at start.
 */
using UnityEngine;

public class SelectControlButton : MonoBehaviour {
	public Transform marker;
	public Vector3 offset;
	public InputCtrl.Controls control;
	
	void OnMouseDown(){
		audio.Play();
		marker.localPosition=transform.localPosition+offset;
		PlayerInfo.control=control;
	}
}
