/*
 * Holds game-wide settings in static fields that keep their values across scene loads and are read
 * by other scripts, such as the lap count and speed cap used by RollCagePhysics.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
	public static bool isSinglePlayer = true;
	
	public static int player1skin = 0;
	public static int player2skin = 0;
	
	public static bool createGame = false;
	
	/// <summary>
	/// Zero means no car ever finishes, because the finish check in RollCagePhysics requires a
	/// non-zero count.
	/// </summary>
	public static int lapCount = 2;
	public static int playerCount = 2;
	public static int maxPlayers = 2;
	
	/// <summary>
	/// Compared against the absolute signed speed, so it caps reversing as well as driving forward.
	/// </summary>
	public static float maxSpeed = 300;	

	public static bool sound = true;
	public static bool music = true;
	
	public static InputCtrl.Controls control;
	
	public static int[] carPoints = {0,15000,35000};
	


	public static int[] trackPoints = {0,50000};
	public static HostData element;

	
}
