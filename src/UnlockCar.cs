using UnityEngine;

/// <summary>
/// Unlocks car number value for its price in points, or shows the notEnough notice.
/// </summary>
public class UnlockCar : MonoBehaviour {
	public int value;
	public GameObject notEnough;
	
	protected virtual int[] Prices(){
		return PlayerInfo.carPoints;
	}
	
	protected virtual string Key(){
		return "UnlockCar";
	}
	
	public void OnMouseDown(){
		int price=Prices()[value];
		if(PlayerPrefs.GetInt("score")<price){
			notEnough.SetActive(true);
			return;
		}
		PlayerPrefs.SetInt("score",PlayerPrefs.GetInt("score")-price);
		PlayerPrefs.SetInt(Key()+value,1);
	}
}
