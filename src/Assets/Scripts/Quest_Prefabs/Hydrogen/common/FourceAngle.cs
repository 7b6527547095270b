/*
 * Forces the object's Euler rotation to angle in LateUpdate each frame, overriding rotation set
 * earlier in that frame.
 */
using UnityEngine;

public class FourceAngle :MonoBehaviour
{
	public Vector3 angle;
	void LateUpdate()
	{
		this.gameObject.transform.eulerAngles = angle;
	}
}
