/*
 * Editor-only helper: ticking work makes the next gizmo draw rescale every child TextMesh,
 * including inactive ones. Non-unit scales are divided by value, fontSize is multiplied by value
 * rounded, and any BoxCollider's size and center are multiplied by value. work is then cleared, so
 * the change runs once per tick.
 */
using UnityEngine;

/// <summary>
/// Fix all text mesh.
/// </summary>

public class FixAllTextMesh : MonoBehaviour {
	public bool work;
	public float value=3;
	
	private void OnDrawGizmos(){
		if(work){
			work=false;
			
			TextMesh[] ts=GetComponentsInChildren<TextMesh>(true);
			foreach(TextMesh t in ts){
				if(t.transform.localScale!=Vector3.one){
					t.transform.localScale/=value;
				}
				t.fontSize=t.fontSize*Mathf.RoundToInt(value);
				
				if(t.GetComponent<BoxCollider>()){
					t.GetComponent<BoxCollider>().size*=value;
					t.GetComponent<BoxCollider>().center*=value;
				}
			}
			
		}
	}
	
	void Update () {
	
	}
}
