using UnityEngine;

/// <summary>
/// Empty component with no behaviour.
/// </summary>
public class GetAllSounds : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
