/*
 * Shrinks the attached camera's viewport on one axis, centred, by comparing a 640-wide target, 960
 * or 1136 tall, with the screen's height-to-width ratio.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	// Use this for initialization
	void Awake () 
	{
	
	}
	
	void Start () {

		bool isiPhone5 = SingletonScript<UtilityManagerScript>.Instance.IsiPhone5();
		float scrHeight = isiPhone5 == true? 1136.0f : 960.0f;
		float scrWidth = 640.0f;
		
		Camera cam = this.gameObject.GetComponent<Camera> ();
		
		float originalRatio = scrWidth / scrHeight;
		float currentRatio = (float)Screen.height / (float)Screen.width;
		
		var ratio = 0.0f; 

		if (originalRatio > currentRatio) {

			ratio = currentRatio / originalRatio;
			cam.rect = new Rect((1.0f - ratio) * 0.5f , 0.0f, ratio,1.0f);

		} else {

			// Example: a 960 target on a 1080x1920 screen gives 0.667/1.778 = 0.375, so the
			// viewport is 0.375 high and starts at y 0.3125.
			ratio = originalRatio / currentRatio;
			cam.rect = new Rect(0.0f , (1.0f - ratio) * 0.5f ,1.0f,ratio);

		}
	}
}
