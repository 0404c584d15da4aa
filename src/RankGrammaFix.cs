using UnityEngine;

/// <summary>
/// Sets the ordinal suffix from the rank number shown in the parent text.
/// </summary>
public class RankGrammaFix : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		string newGramma = GetGramma();
		if (GetComponent<TextMesh>().text != newGramma) {
			GetComponent<TextMesh>().text = newGramma;
		}
	}
	
	string GetGramma()
	{
		string rank = transform.parent.GetComponent<TextMesh>().text;
		// Only ranks 1 to 3 get special suffixes; 11, 12 and 13 would also give "th", matching the
		// comparison on whole text.
		if (rank == "1") {
			return "st";
		}
		if (rank == "2") {
			return "nd";
		}
		if (rank == "3") {
			return "rd";
		}

		return "th";		
	}
}
