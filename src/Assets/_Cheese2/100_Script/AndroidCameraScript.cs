using UnityEngine;

public class AndroidCameraScript : MonoBehaviour {
	

	// Use this for initialization
	void Awake () 
	{
	}
}
