/*
 * A click hides UIOver if present, shows the loading screen and plays its sound. Going to Menu
 * with peers connected disconnects; otherwise it loads scene directly.
 */
using UnityEngine;

public class OpenSceneButton : MonoBehaviour {
	public string scene;
	
	void OnMouseDown(){
		if(GameObject.Find("UIOver")){
			GameObject.Find("UIOver").SetActive(false);	
		}
		LoadingScreen.instance.Show();
		audio.Play();
		if(scene=="Menu" && Network.connections.Length>0){
			Network.Disconnect(200);
		}else{
			Application.LoadLevel(scene);
		}
	}
}
