/*
 * Once at start, shifts this object sideways, left or right per toLeft, by an amount that grows
 * with how much wider the main camera is than 4:3. It uses the root's camera to convert between
 * world and screen space.
 */
using UnityEngine;

/// <summary>
/// Dock to sides.
/// </summary>

public class DockToSides : MonoBehaviour {
	private Camera cam;
	public bool toLeft=true;
	void Start () {
		if(transform.root.camera){
			cam=transform.root.camera;
		}else{
			cam=transform.root.GetComponentInChildren<Camera>();
		}
		// For 16:9, asp = (1.778 - 1.333) / 1.333 ≈ 0.333, so the shift is a twelfth of the screen
		// width; at 4:3 there is no shift, and narrower screens move the other way.
		float asp=(Camera.main.aspect-4.0f/3.0f)/(4.0f/3.0f);
	
		float newWorldPointX=0;
		if(toLeft){
			newWorldPointX=cam.ScreenToWorldPoint(cam.WorldToScreenPoint(transform.position)-asp/4.0f*new Vector3(Screen.width,Screen.height,0)).x;
		}else{
			newWorldPointX=cam.ScreenToWorldPoint(cam.WorldToScreenPoint(transform.position)+asp/4.0f*new Vector3(Screen.width,Screen.height,0)).x;	
		}

		transform.position=new Vector3(newWorldPointX,transform.position.y,transform.position.z);
	}
	
	void Update () {
	
	}
}
