/*
 * Takes the control scheme from PlayerInfo, adjusts the on-screen buttons, and each frame writes
 * steering (hor) and throttle (ver) into the car found through the root's UIInfo. Keyboard and
 * touch input ramp at 3 per second and are clamped to ±1. Accelerometer mode takes steering
 * straight from the tilt.
 */
using UnityEngine;

/// <summary>
/// Input ctrl.
/// </summary>

public class InputCtrl : MonoBehaviour {
	
	public enum Controls {MobileButtons,MobileAccelerator,PCArrows,PCOther};
	public Controls ctrl;
	public Transform gas;
	public Transform left;
	public Transform right;
	public RollCagePhysics rollCage;
	public Transform powerups;
	public LayerMask rayMask;
	private float hor;
	private float ver;
	
	/// <summary>
	/// Takes the scheme chosen in the menu.
	/// </summary>
	void Start(){
		ctrl=PlayerInfo.control;
		SetUp();
	}
	
	/// <summary>
	/// Only MobileAccelerator changes the layout: it hides the turn buttons and moves powerups 8
	/// units right on each call.
	/// </summary>
	public void SetUp(){
		switch(ctrl){
			case Controls.PCArrows:
			break;
			case Controls.PCOther:
			break;
			case Controls.MobileAccelerator:
				left.gameObject.SetActive(false);
				right.gameObject.SetActive(false);	
				powerups.localPosition+=Vector3.right*8.0f;
			break;
			case Controls.MobileButtons:
			break;
		}	
	}
	
	private void Update(){
		if(rollCage==null){
			rollCage=transform.root.GetComponent<UIInfo>().rollcage;
			// Until UIInfo holds a car, Update returns without reading input.
			if(rollCage==null) return;
			
			// A networked car owned by another peer turns this component off for good.
			if(rollCage.GetComponent<NetworkView>() && !rollCage.GetComponent<NetworkView>().isMine){
				enabled=false;	
				return;
			}
		}
		
		switch(ctrl){
			case Controls.PCArrows:
				PCControls(false);
			break;
			case Controls.PCOther:
				PCControls(true);
			break;
			case Controls.MobileAccelerator:
				// Tilt x is doubled and not clamped, so 0.6 gives hor = 1.2.
				rollCage.hor=Input.acceleration.x*2.0f;
				MobileTouch(false);
			break;
			case Controls.MobileButtons:
				MobileTouch(true);
			break;
		}
	}
	
	
	/// <summary>
	/// True reads W/S/A/D, false reads the arrows. A held key ramps the value, for example to 0.6
	/// after 0.2 s, and up/left win over their opposites. Releasing both keys snaps the value to 0.
	/// </summary>
	void PCControls(bool wsdaOrArrows){
	  	if(wsdaOrArrows){
	  	if (Input.GetKey(KeyCode.W))
		{
			ver+=Time.deltaTime*3.0f;
		}
		else
		if (Input.GetKey(KeyCode.S))
		{
			ver-=Time.deltaTime*3.0f;	
		}
		else
		{
			ver=0.0f;	
		}

		if (Input.GetKey(KeyCode.A)) 
		{
			hor-=Time.deltaTime*3.0f;	
		}
		else
		if(Input.GetKey(KeyCode.D))
		{
			hor+=Time.deltaTime*3.0f;	
		}
		else
		{
			hor=0.0f;	
		}
		}else{
	  		if (Input.GetKey(KeyCode.UpArrow)) 
			{
				ver+=Time.deltaTime*3.0f;	
			}
			else
			if (Input.GetKey(KeyCode.DownArrow))
			{
				ver-=Time.deltaTime*3.0f;	
			}
			else
			{
				ver=0.0f;	
			}

			if (Input.GetKey(KeyCode.LeftArrow)) 
			{
				hor-=Time.deltaTime*3.0f;	
			}
			else
			if(Input.GetKey(KeyCode.RightArrow))
			{
				hor+=Time.deltaTime*3.0f;	
			}
			else
			{
				hor=0.0f;	
			}
		}
		
		if(ver>1.0f) ver=1.0f;
		if(ver<-1.0f) ver=-1.0f;
		if(hor>1.0f) hor=1.0f;
		if(hor<-1.0f) hor=-1.0f;
		
		rollCage.hor=hor;
		rollCage.ver=ver;	
	}
	
	void MobileTouch(bool turns){
		bool isLeft=false;
		bool isRight=false;
		bool isUp=false;
		bool isDown=false;
		
		foreach (Touch t in Input.touches)
		{
			Vector2 pos=t.position;
			// Rays use this object's camera. A touch on a Caster fires CastEffect on every frame
			// the touch stays on it.
			Ray ray = camera.ScreenPointToRay(pos);
			RaycastHit hit;
			if (Physics.Raycast(ray,out hit,100.0f,rayMask)) {
				if(turns && hit.transform==left){
					isLeft=true;	
				}
				if(turns && hit.transform==right){
					isRight=true;	
				}
				if(hit.transform==gas){
					isUp=true;	
				}
				if(hit.transform.GetComponent<Caster>()){
					hit.transform.GetComponent<Caster>().CastEffect();	
				}
			}
		}
		
		// With no turn touch, hor eases back by 3 per second and snaps to 0 once within one step;
		// at dt 0.02, 0.5 drops by 0.06 per frame.
		if(turns){
			if(isRight){
				hor+=Time.deltaTime*3.0f;	
			}else if(isLeft){
				hor-=Time.deltaTime*3.0f;	
			}else if(hor>Time.deltaTime*3.0f){
				hor-=Time.deltaTime*3.0f;	
			}else if(hor<-Time.deltaTime*3.0f){
				hor+=Time.deltaTime*3.0f;
			}else{
				hor=0.0f;	
			}
		}
		
		if(isUp){
			ver+=Time.deltaTime*3.0f;	
		}else if(isDown){
			ver-=Time.deltaTime*3.0f;	
		}else if(ver>Time.deltaTime*3.0f){
			ver-=Time.deltaTime*3.0f;	
		}else if(ver<-Time.deltaTime*3.0f){
			ver+=Time.deltaTime*3.0f;
		}else{
			ver=0.0f;	
		}
		
		if(hor<-1.0f) hor=-1.0f;
		if(hor>1.0f) hor=1.0f;
		if(ver<-1.0f) ver=-1.0f;
		if(ver>1.0f) ver=1.0f;
		
		
		
		// With turns false, the tilt value written in Update is left in place.
		if(turns){
			rollCage.hor=hor;	
		}
		rollCage.ver=ver;
	}
}
