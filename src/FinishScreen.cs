/*
 * Shows one finish-table row for a given rank. A rank above maxPlayers deactivates the row;
 * otherwise Update polls Check until a finished car holds that rank. It then reveals the rank, the
 * time and the car's body skin. If that car is the local player's, it also hides the on-screen
 * controls, plays a win or lose sound, updates the stored score and sets the result texts. After
 * one such pass the component disables itself.
 */
using UnityEngine;

/// <summary>
/// Finish screen.
/// </summary>

public class FinishScreen : MonoBehaviour {
	public int rank;
	public GameObject ranktext;
	public GameObject[] bodyskins;
	public GameObject isPlayer;
	public TextMesh time;
	public GameObject UIOver;
	
	private RollCagePhysics rollcage;
	private string rt;
	
	void Start () {
		if(rank>PlayerInfo.maxPlayers){
			gameObject.SetActive(false);	
		}
		ranktext.SetActive(false);
		time.gameObject.SetActive(false);
		foreach(GameObject g in bodyskins){
			g.SetActive(false);	
		}
	}
	
	void Update () {
		// Check runs every frame until a finished car with this rank appears.
		if(rollcage==null){
			Check();	
		}else{
			if(UIOver!=null){
				UIOver.SetActive(true);
			}
			ranktext.SetActive(true);
			time.gameObject.SetActive(true);
			// rollcage.bodySkin must be a valid index into bodyskins.
			bodyskins[rollcage.bodySkin].SetActive(true);
			
			// Seconds are zero-padded: a totalTime of 125.4 rounds to 125 and shows "2:05", while
			// 130 shows "2:10".
			if(Mathf.RoundToInt(rollcage.totalTime)%60>9){
				time.text=(Mathf.RoundToInt(rollcage.totalTime)/60).ToString()+":"+(Mathf.RoundToInt(rollcage.totalTime)%60).ToString();
			}else{
				time.text=(Mathf.RoundToInt(rollcage.totalTime)/60).ToString()+":0"+(Mathf.RoundToInt(rollcage.totalTime)%60).ToString();	
			}
			
			// Only the row for the car held by the root's UIInfo shows the player marker and
			// touches score, sounds and menu texts.
			if(rollcage==transform.root.GetComponent<UIInfo>().rollcage){
				isPlayer.SetActive(true);
				if(UIOver!=null){
					if(GameObject.Find("control-accelerate")){
						GameObject.Find("control-accelerate").SetActive(false);
					}
					if(GameObject.Find("control-left")){
						GameObject.Find("control-left").SetActive(false);
					}
					if(GameObject.Find("control-right")){
						GameObject.Find("control-right").SetActive(false);
					}
					if(GameObject.Find("PoverUpButtons")){
						GameObject.Find("PoverUpButtons").SetActive(false);
					}
				}
				
				
				if(rank==1){
					Instantiate(Resources.Load("winsound",typeof(GameObject)));
					// A win adds 5000 to the stored score; it is reported to Social and saved as
					// score_highest only when it beats the previous highest.
					PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")+5000);
					
					if(PlayerPrefs.GetInt("score")>PlayerPrefs.GetInt("score_highest")){
						Social.ReportScore(PlayerPrefs.GetInt("score"),"wallrace",(bool success) => {
    						print(success ? "gc score sent" : "gc score fail");
						});
						PlayerPrefs.SetInt("score_highest",PlayerPrefs.GetInt("score"));
					}
					
					GameObject.Find("start").GetComponent<TextMesh>().text="Main Menu";
					if(GameObject.Find("text_lose")){
						GameObject.Find("text_lose").SetActive(false);
					}
				}else{
					Instantiate(Resources.Load("losesound",typeof(GameObject)));
					GameObject.Find("start").GetComponent<TextMesh>().text="Main Menu";
					if(GameObject.Find("text_win")){
						GameObject.Find("text_win").SetActive(false);
					}
					if(GameObject.Find("text_lose")){
						GameObject.Find("text_lose").SetActive(true);
					}
					
					switch(rank){
						case 1:
							rt="st";
							break;
						case 2:
							rt="nd";
							break;
						case 3:
							rt="rd";
							break;
						case 4:
							rt="th";
							break;
						case 5:
							rt="th";
							break;
					}
					
					if(UIOver!=null){
						// The position text is the rank, a space and its suffix, for example "3
						// rd".
						GameObject.Find("text_position").GetComponent<UnityEngine.UI.Text>().text=rank.ToString()+" "+rt;
					}
				}

			}
			// Disabling here makes the sounds, score change and report happen once per row.
			enabled=false;
			
			print("level "+Application.loadedLevelName);
			// Only scenes pvp1 and pvp2 keep the row in place; elsewhere it is moved to
			// (0,1000,0).
			if(Application.loadedLevelName != "pvp1" && Application.loadedLevelName != "pvp2") {
				transform.position=new Vector3(0,1000,0);
			}
		}
	}
	
	void Check () {
		// Scans the car list held by the UIInfo's car; if several finished cars share this rank,
		// the last one found wins.
		foreach(RollCagePhysics r in transform.root.GetComponent<UIInfo>().rollcage.rollcages){
			if(r.rank==rank && r.isFinished){
				rollcage=r;
			}
		}
	}
}
