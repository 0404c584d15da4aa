/*
 * Greys this text button and disables its collider while the check transform's local x is below
 * -140, and makes it white and clickable again once x rises above -140.
 */
using UnityEngine;

/// <summary>
/// Checks if choosen car.
/// </summary>

public class CheckIfChoosenCar : MonoBehaviour {
	public Transform check;
	void OnEnable(){
		check.localPosition=new Vector3(-150,0,0);
	}
	void Update(){
		if(check.localPosition.x<-140 && transform.collider.enabled)
		{
			transform.collider.enabled=false;
			GetComponent<TextMesh>().color=Color.gray;
		}
		
		// At exactly -140 neither branch runs, so the button keeps its previous state.
		if(check.localPosition.x>-140 && !transform.collider.enabled)
		{
			transform.collider.enabled=true;
			GetComponent<TextMesh>().color=Color.white;
		}
	}
}
