using UnityEngine;

/// <summary>
/// On the scene's music source: its own AudioSource follows the music switch, every other one the
/// sound switch.
/// </summary>
public class GetAllSounds : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		foreach(AudioSource a in FindObjectsOfType<AudioSource>()){
			a.mute=a==audio ? !PlayerInfo.music : !PlayerInfo.sound;
		}
	}
}
