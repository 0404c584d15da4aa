using System;
using UnityEngine;

public class SendFeed : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	void OnMouseDown () {

		print ("here");
		// The body is escaped so its spaces and newlines survive in the mailto link.
		string url_track = "Thanks for playing! We'd love to hear your comments. \n\nIf you find a bug, please let us know by filling out the details below and we'll try to fix it as soon as possible.\n\nDevice: "+ iPhoneSettings.generation.ToString() +"\niOS Version: "+ SystemInfo.operatingSystem +"\n\nPlease describe the issue in as much detail as you can:\n\n\nThank you very much for your support!\nwww.racegame.example";
		Application.OpenURL ("mailto:feedback@studio.example?subject=wallrace&body=" + Uri.EscapeDataString(url_track));
	}
}
