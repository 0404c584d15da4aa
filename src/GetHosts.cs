/*
 * Every refreshtime seconds, rebuilds a list of hosted games from the MasterServer. It destroys
 * the previous rows, then clones the info text for each host whose comment isn't "closed". It adds
 * a JoinGame button when slots remain, stacking rows 4 units apart. A single message row appears
 * when nothing is joinable, and JoinGame calls GetList to refresh on a failed click.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Get hosts.
/// </summary>

public class GetHosts : MonoBehaviour {
	public TextMesh info;
	public GameObject joinButton;
	
	private List<GameObject> createdObjects=new List<GameObject>();
	
	private float timer;
	public float refreshtime=2.0f;
	
	void Awake(){
		
		
	}
	
	// Use this for initialization
	void Start () {
		// Starting one second below refreshtime makes the first refresh come just over a second
		// after start.
		timer=refreshtime-1.0f;
	}
	
	void Update () {
		if(timer>refreshtime){
			timer=0;
			GetList();
		}
		timer+=Time.deltaTime;
	
	}
	
	/// <summary>
	/// Gets the list.
	/// </summary>
	public void GetList(){
		// PollHostList returns only hosts received so far, so each refresh shows answers that
		// arrived since the previous ClearHostList.
		MasterServer.RequestHostList("ROLLCAGE0123456789");
		
		foreach(GameObject obj in createdObjects){
			Destroy(obj);	
		}
		createdObjects=new List<GameObject>();
		
		int cnt=0;
		HostData[] data=MasterServer.PollHostList();
		foreach(HostData element in data){
			// The comment field carries the lap count: "closed" hides the host, "0" is shown as
			// infinite, and any other value is parsed into the join button's laps.
			if(element.comment!="closed"){
				GameObject text=Instantiate(info.gameObject, info.transform.position, info.transform.rotation) as GameObject;
				text.transform.parent=transform;
				text.transform.localScale=info.transform.localScale;
				// Rows stack downward: cnt = 2 places a row 8 units below the template.
				text.transform.localPosition-=Vector3.up*4.0f*cnt;
				
					if(element.comment!="0"){
						text.GetComponent<TextMesh>().text=GetStripString(element.gameName)+" | "+element.connectedPlayers+" / "+(element.playerLimit-1).ToString()+" | "+element.comment;
					}else{
						text.GetComponent<TextMesh>().text=GetStripString(element.gameName)+" | "+element.connectedPlayers+" / "+(element.playerLimit-1).ToString()+" | infinite";
					}
				
				
				// One slot is kept out of playerLimit: with a limit of 5, the game is joinable
				// while fewer than 4 players are connected.
				if(element.connectedPlayers<element.playerLimit-1){
					GameObject newButton=Instantiate(joinButton.gameObject, joinButton.transform.position, joinButton.transform.rotation) as GameObject;
					newButton.transform.parent=transform;
					newButton.transform.localScale=joinButton.transform.localScale;
					newButton.transform.localPosition-=Vector3.up*4.0f*cnt;
					newButton.GetComponent<JoinGame>().element=element;
					newButton.GetComponent<JoinGame>().laps=int.Parse(element.comment);
					newButton.GetComponent<JoinGame>().scene=GetStripString(element.gameName);
					// cnt grows only with join buttons, so the "No games" row appears whenever no
					// host is joinable, even if full hosts are listed.
					cnt++;
					createdObjects.Add(newButton);
				}	
				createdObjects.Add(text);
			}
		}
		
		if(cnt==0){
			GameObject text=Instantiate(info.gameObject, info.transform.position, info.transform.rotation) as GameObject;
			text.transform.parent=transform;
			text.transform.localScale=info.transform.localScale;
			text.GetComponent<TextMesh>().text="No games to connect !";
			createdObjects.Add(text);
		}
		
		MasterServer.ClearHostList();
	}
	
	/// <summary>
	/// Returns the text after the first underscore, or the whole string if there is none:
	/// "abc_Track1" gives "Track1", which also serves as the scene name.
	/// </summary>
	private string GetStripString(string value){
		for(int i=0;i<value.Length;i++){
			if(value[i]=='_'){
				return value.Substring(i+1);	
			}
		}
		return value;
	}
}
