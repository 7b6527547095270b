/*
 * Sets the gravity manager to mode on start, but only when ExtendUtil.IsInGame returns true.
 */
using UnityEngine;

public class GravityEffector : MonoBehaviour
{
	public GravityManagerScript.Gravity mode;
	
	void Start()
	{
		if(!ExtendUtil.IsInGame()) return;
		SingletonScript<GravityManagerScript>.Instance.SetGravity(mode);
	}
}
