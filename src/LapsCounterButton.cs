/*
 * Each click advances through counters, wrapping to the first entry, and stores that lap count in
 * PlayerInfo. The label shows the count, with 0 or less shown as infinite.
 */
using UnityEngine;

public class LapsCounterButton : MonoBehaviour {
	public int[] counters;
	private int index;
	
	void OnEnable(){
		// The lap count follows the entry the label shows.
		PlayerInfo.lapCount=counters[index];
	}
	
	void OnMouseDown(){
		audio.Play();
		
		index++;
		if(index>=counters.Length) index=0;
		PlayerInfo.lapCount=counters[index];
		
		if(PlayerInfo.lapCount>0){
			GetComponent<TextMesh>().text="Laps: "+PlayerInfo.lapCount;
		}else{
			GetComponent<TextMesh>().text="Laps: infinite";
		}
	}
}
