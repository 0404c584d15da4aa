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
			
			// This condition is true for every generation, so on any non-iPad device the object is
			// hidden.
			if(iPhoneSettings.generation != iPhoneGeneration.iPhone6 || iPhoneSettings.generation != iPhoneGeneration.iPhone6Plus)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
