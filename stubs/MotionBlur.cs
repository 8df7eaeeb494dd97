// Stands in for the camera's MotionBlur image effect: its blur amount and an animating flag.
using UnityEngine;

public class MotionBlur : MonoBehaviour {
	public float blurAmount;
	public bool animating;
	public void startAnimation () { animating = true; }
	public void stopAnimation () { animating = false; }
}
