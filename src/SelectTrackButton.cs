/*
 * A track choice in the menu. On enable, track 0 is marked unlocked in PlayerPrefs and the
 * "UnlockTrack" plus valueTrack flag is read. A locked track has its collider off and its Unlock
 * label shown. A click moves the marker and sets the start button's scene to value.
 */
using UnityEngine;

public class SelectTrackButton : MonoBehaviour {
	public Transform marker;
	public Vector3 offset;
	public string value;
	public int valueTrack;
	public OpenSceneButton startbutton;
	public bool unlocked;
	
	public void OnEnable(){
		if(valueTrack==0){
			if(PlayerPrefs.GetInt("UnlockTrack"+valueTrack.ToString())==0){
				PlayerPrefs.SetInt("UnlockTrack"+valueTrack.ToString(),1);	
			}
		}
		unlocked=PlayerPrefs.GetInt("UnlockTrack"+valueTrack.ToString())==1;
		
		transform.collider.enabled=unlocked;
		TextMesh[] ths=GetComponentsInChildren<TextMesh>(true);
		foreach(TextMesh th in ths){
			if(th.name=="Unlock"){
				th.gameObject.SetActive(!unlocked);
			}
		}
	}
	
	void OnMouseDown(){
		audio.Play();
		marker.localPosition=transform.localPosition+offset;
		// The start button then loads this scene name when clicked.
		startbutton.scene=value;
	}
}
