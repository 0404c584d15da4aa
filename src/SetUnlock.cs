/*
 * Opens the unlock screen for the car or track button this object sits under. Each frame, it also
 * refreshes that button once its unlock flag is stored.
 */
using UnityEngine;

public class SetUnlock : MonoBehaviour {

	public GameObject unlockScreen;
	public UnlockCar unlock;
	public UnlockTrack unlockT;

	void Awake () {
	}
	
	void OnMouseDown () {

		// Find only returns active objects, so a visible notEnough object is hidden here.
		if(GameObject.Find ("notEnough")) GameObject.Find ("notEnough").SetActive(false);

		if(unlock) unlock.gameObject.SetActive(false);
		if(unlockT) unlockT.gameObject.SetActive(false);

		if(transform.parent.GetComponent<SelectCarButton>()){
			unlock.value = transform.parent.GetComponent<SelectCarButton>().value;
			unlock.gameObject.SetActive(true);
			
			// A car cost above the stored score runs the panel's click handler straight away; cost
			// 500 against score 300 triggers it.
			if(PlayerInfo.carPoints[unlock.gameObject.GetComponent<UnlockCar>().value] > PlayerPrefs.GetInt ("score"))unlock.gameObject.GetComponent<UnlockCar>().OnMouseDown();
		}
		if(transform.parent.GetComponent<SelectTrackButton>()){
			unlockT.value = transform.parent.GetComponent<SelectTrackButton>().valueTrack;
			unlockT.gameObject.SetActive(true);

			if(PlayerInfo.trackPoints[unlockT.gameObject.GetComponent<UnlockTrack>().value] > PlayerPrefs.GetInt ("score"))unlockT.gameObject.GetComponent<UnlockTrack>().OnMouseDown();
		}
		unlockScreen.SetActive(true);
	}
	
	void Update () {
		// Polled every frame: a stored 1 under UnlockCar plus the value, as UnlockCar3, reruns the
		// parent's OnEnable.
		if(transform.parent.GetComponent<SelectCarButton>())
		if(PlayerPrefs.GetInt ("UnlockCar"+ transform.parent.GetComponent<SelectCarButton>().value) == 1) transform.parent.GetComponent<SelectCarButton>().OnEnable();

		if(transform.parent.GetComponent<SelectTrackButton>())
			if(PlayerPrefs.GetInt ("UnlockTrack"+ transform.parent.GetComponent<SelectTrackButton>().valueTrack) == 1) transform.parent.GetComponent<SelectTrackButton>().OnEnable();
	}
}
