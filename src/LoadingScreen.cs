using UnityEngine;

/// <summary>
/// Shows the loading overlay while a scene loads.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public static LoadingScreen instance;
	public GameObject overlay;
	
	void Awake(){
		instance=this;
	}
	
	public void Show(){
		overlay.SetActive(true);
	}
}
