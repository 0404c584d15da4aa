/*
 * Menu navigation: a click plays the sound and 0.3 s later activates each show object and
 * deactivates each hide object. With createBackButton set, the first enable clones this button as
 * a Back button under show[0] with show and hide swapped, reversing the step.
 */
using UnityEngine;

public class ShowHideButton : MonoBehaviour {
	public GameObject[] show;
	public GameObject[] hide;
	public bool createBackButton;
	private GameObject back;
	
	void OnEnable(){
		
		if(createBackButton){
			// Cleared before Instantiate, so the clone copies false and does not make its own Back
			// button when it is enabled.
			createBackButton=false;
			back=(Instantiate(gameObject,transform.position,transform.rotation)) as GameObject;
			// Removing CheckIfChoosenCar keeps the clone from being greyed out by a check
			// position.
			Destroy(back.GetComponent<CheckIfChoosenCar>());
			back.transform.parent=show[0].transform;
			back.transform.position=new Vector3(-23, -10.41832f, 336.61f);
			back.name="Back";
			back.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
			back.GetComponent<TextMesh>().text="Back";
			back.GetComponent<TextMesh>().fontSize=75; 
			back.GetComponent<ShowHideButton>().show=hide;
			back.GetComponent<ShowHideButton>().hide=show;	
			if(back.GetComponent<DockToSides>()){
				back.GetComponent<DockToSides>().toLeft=true;
			}
		}
		
	}
	
	void OnMouseDown(){
		audio.Play();
		Invoke("Click",0.3f);
	}
	
	void Click(){
		foreach(GameObject g in show){
			g.SetActive(true);	
		}
		
		foreach(GameObject g in hide){
			g.SetActive(false);	
		}
	}
}
