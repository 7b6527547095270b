/*
 * Runs a timed fire animation on three child sprites. Play makes fire0 and fire1 bob in opposite
 * directions every tick seconds while fire2 pulses its alpha. After pTime seconds it invokes the
 * callback and calls Stop. Stop deactivates the object and puts back the starting positions and
 * color. The object must be activated again before the next Play, because Unity cannot start
 * coroutines on an inactive object.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;

public class FireEffect : MonoBehaviour {

	public float tick;

	private Vector3[] mPositions;
	private GameObject[] mFire;
	private bool mIsPlay;
	private int mTick;
	private float mTime;

	private Action mDelegate;

	void Awake(){
		mFire = new GameObject[]{
			transform.gameObject.transform.FindChild ("fire0").gameObject,
			transform.gameObject.transform.FindChild ("fire1").gameObject,
			transform.gameObject.transform.FindChild ("fire2").gameObject
		};
		// Only the two bobbing sprites need their base local positions, which Stop writes back.
		mPositions = new Vector3[]{ mFire [0].transform.localPosition, mFire [1].transform.localPosition };
	}

	/// <summary>
	/// FireFadeOut and FireFadeIn pass each other as completion callbacks, so alpha swings between
	/// 0.6 and 1 each second while the node keeps running them.
	/// </summary>
	private void FireFadeOut(){
		AnimationNode _node = mFire [2].GetComponent<AnimationNode> ();
		_node.AnimateColor (new Color (1f, 1f, 1f, 0.6f), 1f, FireFadeIn);
	}

	private void FireFadeIn(){
		AnimationNode _node = mFire [2].GetComponent<AnimationNode> ();
		_node.AnimateColor (new Color (1f, 1f, 1f, 1f), 1f, FireFadeOut);
	}

	private IEnumerator AnimationUpdate(){
		while (true) {
			// Odd ticks move fire0 up 0.25 and fire1 down 0.25, and even ticks do the reverse; for
			// example, tick 0 gives fire0 -0.25 and tick 1 gives fire0 +0.25.
			float _margin0 = mTick % 2 != 0 ? 0.25f : -0.25f;
			float _margin1 = mTick % 2 != 0 ? -0.25f : 0.25f;
			mFire[0].transform.localPosition = new Vector2 (mPositions [0].x, mPositions [0].y + _margin0);
			mFire[1].transform.localPosition = new Vector2 (mPositions [1].x, mPositions [1].y + _margin1);
			mTick++;
			yield return new WaitForSeconds (tick);
		}
	}

	private IEnumerator TimeCount(){
		yield return new WaitForSeconds (mTime);
		mDelegate.Invoke ();
		Stop ();
	}

	public void Play(float pTime,Action pDelegate){
		mTime = pTime;
		mDelegate = pDelegate;
		mFire [2].AddComponent<AnimationNode> ();
		FireFadeOut ();
		StartCoroutine ("AnimationUpdate");
		StartCoroutine ("TimeCount");
	}

	public void Stop(){
		if (gameObject.activeInHierarchy) {
			gameObject.SetActive (false);
			StopCoroutine ("AnimationUpdate");
			StopCoroutine ("TimeCount");
			Destroy (mFire[2].GetComponent<AnimationNode> ());
			mFire [2].GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
			mFire [0].transform.localPosition = mPositions [0];
			mFire [1].transform.localPosition = mPositions [1];
		}
	}

}
