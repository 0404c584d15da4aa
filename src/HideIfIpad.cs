/*
 * At start, logs the device model. It then deactivates this object on any non-iPad device whose
 * generation is neither iPhone6 nor iPhone6Plus, while iPads keep it.
 */
using UnityEngine;

public class HideIfIpad : MonoBehaviour {
	
	void Start () {
		DetectDevice();
	}
	
	
	void DetectDevice()
	{
		string modelInfo = SystemInfo.deviceModel;
		print("iPhone INFO:");
		print(modelInfo);
		
		if(modelInfo.Contains("iPad"))
		{
			
		}
		else
		{
			
			// Only the iPhone 6 and 6 Plus keep the object.
			if(iPhoneSettings.generation != iPhoneGeneration.iPhone6 && iPhoneSettings.generation != iPhoneGeneration.iPhone6Plus)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
