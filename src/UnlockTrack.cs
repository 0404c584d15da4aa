using UnityEngine;

/// <summary>
/// Unlocks track number value for its price in points, or shows the notEnough notice.
/// </summary>
public class UnlockTrack : UnlockCar {
	
	protected override int[] Prices(){
		return PlayerInfo.trackPoints;
	}
	
	protected override string Key(){
		return "UnlockTrack";
	}
}
