// Stand-in for the motion blur image effect (a renderer effect): only the value the scripts set.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
