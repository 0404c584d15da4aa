/*
 * A car choice in the selection menu. On enable it reads the car's unlock flag, fills the stat
 * labels from the assigned RollCagePhysics, and for a locked car hides the stats, shows the Unlock
 * label and disables the collider. A click moves the marker and stores value as player 1's or
 * player 2's skin.
 */
using UnityEngine;

public class SelectCarButton : MonoBehaviour {
	public Transform marker;
	public Vector3 offset;
	public int value;
	public RollCagePhysics rollcage;
	public bool unlocked;
	public bool isFirstPlayer=true;
	
	public void OnEnable () {
		// Keys are "UnlockCar" plus value, such as "UnlockCar2", with 1 meaning unlocked; car 0 is
		// marked unlocked on first use.
		if(value==0){
			if(PlayerPrefs.GetInt("UnlockCar"+value.ToString())==0){
				PlayerPrefs.SetInt("UnlockCar"+value.ToString(),1);	
			}
		}
		unlocked=PlayerPrefs.GetInt("UnlockCar"+value.ToString())==1;
		TextMesh[] ths=GetComponentsInChildren<TextMesh>(true);
		foreach(TextMesh th in ths){
			if(th.name=="stats"){
				th.transform.parent.gameObject.SetActive(unlocked);
				
				// Labels under other parents keep this blank text.
				th.text=" ";
				
				if(th.transform.parent.name=="acc"){
					th.text=rollcage.acc.ToString();
				}
				if(th.transform.parent.name=="hand"){
					// Handling shows 300 - driftFactor*100, so a driftFactor of 0.9 reads 210.
					th.text=((300-rollcage.driftFactor*100)).ToString();
				}
				if(th.transform.parent.name=="ms"){
					th.text=rollcage.maxSpeed.ToString();
				}
			}
			
			if(th.name=="Unlock"){
				transform.collider.enabled=unlocked;
				th.gameObject.SetActive(!unlocked);
			}
		}
	}
	
	void OnMouseDown(){
		audio.Play();
		marker.localPosition=transform.localPosition+offset;
		if(isFirstPlayer){
			PlayerInfo.player1skin=value;
		}else{
			PlayerInfo.player2skin=value;	
		}
	}
}
