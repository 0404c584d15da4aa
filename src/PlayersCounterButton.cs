using UnityEngine;

public class PlayersCounterButton : MonoBehaviour
{
	int index = 0;
	public int[] counters;

	// Use this for initialization
	void OnEnable () 
	{
		// The player limit follows the entry the label shows.
		PlayerInfo.maxPlayers = counters[index];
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
