using UnityEngine;

/// <summary>
/// Root of the race UI: takes the local player's car from the RollCamera, marks it started and
/// shows its rank number, which RankGrammaFix reads for the suffix.
/// </summary>
public class UIInfo : MonoBehaviour {
	public static UIInfo instance;
	public RollCamera rollCamera;
	public TextMesh rank;
	public RollCagePhysics rollcage;
	
	void Awake(){
		instance=this;
	}
	
	void Update(){
		if(rollcage==null){
			rollcage=rollCamera.rollcage;
			if(rollcage==null) return;
			rollcage.isStarted=true;
		}
		rank.text=rollcage.rank.ToString();
	}
}
