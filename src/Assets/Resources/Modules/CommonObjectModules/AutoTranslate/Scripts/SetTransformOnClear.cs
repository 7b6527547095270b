/*
 * On clear, moves the object reached through GetRigidbody to the configured position, rotation and
 * scale, either instantly or through an AnimationNode. It can also make that object's Rigidbody2D
 * kinematic and disable its colliders. With waitClearEvent, it holds the element's clear flag
 * false and can block input for waitTime, then sets the flag true and restores input. ResetAction
 * puts back the transform captured in Start, re-enables physics, clears the animation and cancels
 * any pending wait.
 */
using UnityEngine;
using System.Collections;

public class SetTransformOnClear : OnClearBehavior
{
	[System.Serializable]
	public class Vector3Item
	{
		public bool isUse;
		public float animationTime;
		public Vector3 value;
	}

	[System.Serializable]
	public class ClearWaitSetting
	{
		public bool waitClearEvent;
		public float waitTime;
		public bool stopInput;
	}

	public bool isAnimate;
	public bool stopRigidbody;
	public bool stopCollider;
	public ClearWaitSetting clearEvent;
	public Vector3Item targetPosition;
	public Vector3Item targetRotation;
	public Vector3Item targetScale;

	private AnimationNode mAnimation;

	private Vector3 mIniPosition;
	private Vector3 mIniRotation;
	private Vector3 mIniScale;

	// ------------------------------------------------------------

	private void Start()
	{
		// All changes apply to this root object, which need not be the one holding this component.
		GameObject targetObject = gameObject.GetRigidbody().gameObject;

		if(isAnimate){
			mAnimation = targetObject.GetComponent<AnimationNode>();
			// Reuses an AnimationNode already on the root. mAnimation stays null when isAnimate is
			// off, and the animated setters run only when isAnimate is set.
			if(mAnimation == null){ mAnimation = targetObject.AddComponent<AnimationNode>(); }
		}

		// The world position, Euler angles and local scale taken here are what ResetAction
		// restores.
		mIniPosition = targetObject.transform.position;
		mIniRotation = targetObject.transform.eulerAngles;
		mIniScale    = targetObject.transform.localScale;
	}

	// ------------------------------------------------------------

	public override void ClearAction(GameObject pObject)
	{
		GameObject rootObject = gameObject.GetRigidbody().gameObject;
		SetIsKinematic(true, rootObject);
		SetColliderEnable(false, rootObject);
		SetPosition(rootObject);
		SetRotation(rootObject);
		SetScale(rootObject);

		if(clearEvent.waitClearEvent){

			GameObject quest = GameObject.FindGameObjectWithTag ("quest_main");
			QuestionBase question = quest.GetComponent<QuestionBase>();

			// Lowers the raw clear flag so the element reads as not cleared until the wait ends.
			questionElement.PreventClearJudge ();

			// Input is turned off only when stopInput is set, but the callback always turns it
			// back on.
			question.SetIsReceiveInput(!clearEvent.stopInput);

			StartCoroutine(WaitSeconds(() =>
			{
				questionElement.IsClear = true;

				question.SetIsReceiveInput(true);
			}));
		}
	}

	public override void ResetAction(int n)
	{
		GameObject rootObject = gameObject.GetRigidbody().gameObject;
		rootObject.transform.position   = mIniPosition;
		rootObject.transform.eulerAngles = mIniRotation;
		rootObject.transform.localScale = mIniScale;

		// The transform is restored before the Rigidbody2D and colliders are switched back on.
		SetIsKinematic(false, rootObject);
		SetColliderEnable(true, rootObject);

		if(mAnimation != null){
			 mAnimation.ClearAnimation(); 
		}

		// Cancels a pending wait so a reset during it cannot later set IsClear true.
		StopAllCoroutines();
	}

	// ------------------------------------------------------------

	private IEnumerator WaitSeconds(System.Action pCallback)
	{
		yield return new WaitForSeconds (clearEvent.waitTime);
		pCallback ();
	}

	// ------------------------------------------------------------

	private void SetIsKinematic(bool pIsKinematic, GameObject pRootObject)
	{
		if(!stopRigidbody){ return; }

		Rigidbody2D rigidBody = pRootObject.GetComponent<Rigidbody2D> ();
		rigidBody.isKinematic = pIsKinematic;
	}

	private void SetColliderEnable(bool pIsEnable, GameObject pRootObject)
	{
		if(!stopCollider){ return; }

		Collider2D[] components = pRootObject.GetComponentList<Collider2D> ();

		foreach(Collider2D component in components){
			component.enabled = pIsEnable;
		}
	}

	private void SetPosition(GameObject pRootObject)
	{
		if(!targetPosition.isUse){ return; }

		if (isAnimate) {

			mAnimation.AnimatePosition(targetPosition.value, targetPosition.animationTime);

		} else {

		    pRootObject.transform.position = targetPosition.value;
		}
	}

	private void SetRotation(GameObject pRootObject)
	{
		if(!targetRotation.isUse){ return; }

		if(isAnimate){

			mAnimation.AnimateRotation(targetRotation.value, targetRotation.animationTime);
		}else{

		    pRootObject.transform.eulerAngles = targetRotation.value;
		}
	}

	private void SetScale(GameObject pRootObject)
	{
		if(!targetScale.isUse){ return; }

		if(isAnimate){

			mAnimation.AnimateScale(targetScale.value, targetScale.animationTime);
		}else{

		    pRootObject.transform.localScale = targetScale.value;
		}
	}
}
