/*
 * Shows the sound setting as label text and flips it on click.
 */
using UnityEngine;

public class SetSound : MonoBehaviour {

	void OnEnable () {
		if(PlayerInfo.sound == true){
			GetComponent<TextMesh>().text = "Sound: On";
		}
		else{
			GetComponent<TextMesh>().text = "Sound: Off";
		}
	}
	
	void OnMouseDown () {
		PlayerInfo.sound = !PlayerInfo.sound;
		// Reuses OnEnable to redraw the label.
		OnEnable();
	}
}
