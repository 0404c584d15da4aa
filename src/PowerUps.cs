/*
 * Shows the icon for the owner car's held power-up and casts it when the matching number key is
 * pressed. owner.powerUp is 1-based with 0 meaning none, so value n uses powerups[n-1].
 */
using UnityEngine;

public class PowerUps : MonoBehaviour 
{
	public RollCagePhysics owner;	
	public GameObject[] powerups;
	int lastIndex = 0;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (owner == null) {
			// The owner is looked up from the root's UIInfo until one is found; Update does
			// nothing while none is set.
			owner = transform.root.GetComponent<UIInfo>().rollcage;		
		}
		if (owner == null) {
			return;
		}
		// The key name is the power-up number as text, so power-up 2 is cast with the "2" key.
		if (owner.powerUp != 0 && Input.GetKeyDown(owner.powerUp.ToString())) {
			powerups[owner.powerUp-1].GetComponent<Caster>().CastEffect();
		}
		
		// The icons are rebuilt only when the held power-up changes.
		if (lastIndex != owner.powerUp) {
			SetPowerUp();
		}
	}
	
	void SetPowerUp()
	{
		for (int i = 0; i < powerups.Length; i ++) {
			if (powerups[i].activeSelf) {
				powerups[i].SetActive(false);
			}
		}
		if (owner.powerUp != 0) {
			powerups[owner.powerUp-1].SetActive(true);
		}
		lastIndex = owner.powerUp;
	}
}
