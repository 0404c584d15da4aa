/*
 * Score-sharing screen for the end of a game: Start reads the saved score once and builds the
 * share text, and ButtonBrag passes that dictionary to the Facebook share dialog. OnEnable hides
 * the pause object and, on Android, the brag and challenge buttons.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UIOver : MonoBehaviour {
	
	public void Awake(){
	}
	
	Dictionary<string,object> parameters;
	
	public void Start(){
		// Stays null until Start runs, so ButtonBrag depends on Start having run first.
		parameters = new Dictionary<string, object>();
		parameters["link"] = "https://itunes.apple.com/app/id936234380";
		// PlayerPrefs.GetInt gives 0 when no score is saved, so the text would read "Just scored
		// 0".
		parameters["name"] = "Just scored "+PlayerPrefs.GetInt("score").ToString() + " in WallRace for iPhone and iPad #wallrace #game #appstore #gameapps #indiedev #indiegames";
        parameters["description"] = "Just scored "+PlayerPrefs.GetInt("score").ToString() + " in WallRace for iPhone and iPad #wallrace #game #appstore #gameapps #indiedev #indiegames";
	}
	
	public void Update(){
	}
	
	public void ButtonBrag(){
		print("facebook brag");
		
		 FacebookCombo.showFacebookShareDialog(parameters);
		
	}
	
	public void ButtonChallenge(){
		print("facebook challenge");
		
		Dictionary<string,string> opts = new Dictionary<string, string>();
		opts["title"] = "come play wallrace";
		opts["message"] = "come play wallrace";
	}
	
	public void OnEnable(){
		
		if (GameObject.Find("pause")) { GameObject.Find("pause").SetActive(false); }
		
		// Android hides both buttons because GameObject.Find only matches active objects.
		if (Application.platform == RuntimePlatform.Android){
			if (GameObject.Find("button_brag")) GameObject.Find("button_brag").active = false;
			if (GameObject.Find("button_challenge")) GameObject.Find("button_challenge").active = false;
		}
	}
	
	
	
}
