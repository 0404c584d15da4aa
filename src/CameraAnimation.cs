/*
 * Plays an intro shot when enabled. It snaps the camera to the car, pauses RollCamera, fades the
 * screen overlay to transparent and plays the child animation. After time seconds it shows the UI,
 * restores the starting angles, hands control back to RollCamera and switches itself off.
 */
using UnityEngine;

public class CameraAnimation : MonoBehaviour {

	float timer = 0;
	Vector3 startRot = Vector3.zero;

	public float time = 1.5f;
	public GameObject fadeScreen;
	public GameObject UI;

	void OnEnable () 
	{
		transform.position = GetComponent<RollCamera> ().rollcage.transform.position;
		transform.rotation = GetComponent<RollCamera> ().rollcage.transform.rotation;
		startRot = transform.eulerAngles;
		GetComponent<RollCamera> ().enabled = false;
		iTween.ColorTo (fadeScreen, new Color (1, 1, 1, 0), 0.5f);
		if (fadeScreen.transform.childCount > 1) 
		{
			fadeScreen.transform.GetChild (0).gameObject.SetActive(false);
			fadeScreen.transform.GetChild (1).gameObject.SetActive(false);
		}
		GetComponentInChildren<Animation> ().Play ();
	}

	void Update() 
	{
		if (timer > time) 
		{
			UI.SetActive(true);
			transform.eulerAngles = startRot;
			GetComponent<RollCamera> ().enabled = true;
			this.enabled = false;
		}
		timer += Time.deltaTime;
	}
}
