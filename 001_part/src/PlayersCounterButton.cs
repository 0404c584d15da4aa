using UnityEngine;

public class PlayersCounterButton : MonoBehaviour
{
	int index = 0;
	public int[] counters;

	// Use this for initialization
	void OnEnable () 
	{
		// Each time the button appears, the player limit goes back to 2 while the label and index
		// stay as they were.
		PlayerInfo.maxPlayers = 2;
	}
	
	void OnMouseDown () 
	{
		audio.Play();
		
		index ++;
		// Cycles through counters and wraps to the first entry.
		if (index >= counters.Length) {
			index = 0;
		}
		
		PlayerInfo.maxPlayers = counters[index];
		GetComponent<TextMesh>().text = "Players: " + PlayerInfo.maxPlayers;
	}
}
