/*
 * Shows the music setting as label text and flips it on click.
 */
using UnityEngine;

public class SetMusic : MonoBehaviour {
	

	void OnEnable () {
		if(PlayerInfo.music == true){
			GetComponent<TextMesh>().text = "Music: On";
		}
		else{
			GetComponent<TextMesh>().text = "Music: Off";
		}
	}
	void OnMouseDown () {
		PlayerInfo.music = !PlayerInfo.music;
		// Reuses OnEnable to redraw the label.
		OnEnable();
	}
}
