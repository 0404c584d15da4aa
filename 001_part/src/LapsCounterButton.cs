using UnityEngine;

public class LapsCounterButton : MonoBehaviour {
	public int[] counters;
	private int index;
	
	void OnEnable(){
		// Every time the menu opens, the lap count goes back to 2 while index keeps its value.
		PlayerInfo.lapCount=2;
	}
	
	void OnMouseDown(){
		audio.Play();
		
		index++;
		// Cycles through counters; values of zero or below show as infinite.
		if(index>=counters.Length) index=0;
		PlayerInfo.lapCount=counters[index];
		
		if(PlayerInfo.lapCount>0){
			GetComponent<TextMesh>().text="Laps: "+PlayerInfo.lapCount;
		}else{
			GetComponent<TextMesh>().text="Laps: infinite";
		}
	}
}
