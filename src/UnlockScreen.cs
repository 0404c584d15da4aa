/*
 * Holds a watch object reference; its Start, Update and OnEnable hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class UnlockScreen : MonoBehaviour {
	
	public GameObject watch;
	
	public void Start(){
		
		
	}
	
	public void Update(){
		
	}
	
	public void OnEnable(){
		
	}
	
	
}
