using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
	public float timer = 0;
	public float time = 2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Timer is public, so a starting value above zero shortens the delay.
		if (timer > time) 
		{
			Destroy(gameObject);
		} else timer += Time.deltaTime;
	}
}
