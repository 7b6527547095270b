/*
 * On clear, fires each listed Animator's clear trigger and can hold the element's clear flag false
 * with input off for waitTime. On reset, it fires the reset triggers and, one frame later,
 * restores each animator's enabled flag recorded in Awake.
 */
using UnityEngine;
using System.Collections;

public class TriggerAnimationOnClear : OnClearBehavior
{
	[System.Serializable]
	public class TriggerInfo
	{
		public string triggerName;
		public string translatedStateTag;
	}

	[System.Serializable]
	public class AnimatorInfo
	{
		public Animator animator;

		/// <summary>クリア間の時トリガーを送ります（文字列で指定します）</summary>
		public TriggerInfo onClearTrigger;

		/// <summary>リセットされます送ります（文字列で指定します）</summary>
		public TriggerInfo onResetTrigger;
	}

	public AnimatorInfo[] infos;

	public bool isWaitClear;
	public float waitTime;

	private bool[] animatorEnableLog;

	private void Awake()
	{
		// Entries line up with infos by index, recording each enabled flag that
		// SetAnimationTrigger may override.
		animatorEnableLog = new bool[infos.Length];

		for(int i = 0; i < infos.Length; i++){
			animatorEnableLog[i] = infos[i].animator.enabled;
		}
	}

	public override void ClearAction(GameObject obj)
	{
		foreach(AnimatorInfo info in infos){
			SetAnimationTrigger(info.animator, info.onClearTrigger);
		}

		if(isWaitClear){

			GameObject quest = GameObject.FindGameObjectWithTag("quest_main");
			QuestionBase question = quest.GetComponent<QuestionBase>();

			questionElement.PreventClearJudge();
			question.SetIsReceiveInput(false);
			
			StartCoroutine(Wait(new WaitForSeconds(waitTime), () =>
			{
				questionElement.IsClear = true;
				question.SetIsReceiveInput(true);
			}));
		}
	}

	public override void ResetAction(int n)
	{
		// Cancels a pending clear wait so it cannot set IsClear true after the reset.
		StopAllCoroutines ();

		foreach(AnimatorInfo info in infos){
			SetAnimationTrigger(info.animator, info.onResetTrigger);
		}

		// A null yield resumes next frame, so the animators run for one frame with the reset
		// trigger before their original enabled flags return.
		StartCoroutine(Wait(null, () =>
		{
			RestoreAnimatorEnabled ();
		}));
	}

	private void SetAnimationTrigger(Animator animator, TriggerInfo triggerInfo)
	{
		if(!animator.enabled){
			animator.enabled = true;
		}

		// Skips the trigger when layer 0's current state already carries translatedStateTag, so no
		// trigger is queued for a state already reached.
		if(!animator.GetCurrentAnimatorStateInfo(0).IsTag(triggerInfo.translatedStateTag)){
			animator.SetTrigger(triggerInfo.triggerName);
		}
	}

	private IEnumerator WaitSeconds(System.Action callback)
	{
		yield return new WaitForSeconds (waitTime);
		callback ();
	}

	private IEnumerator Wait(object yieldFunction, System.Action callback)
	{
		yield return yieldFunction;

		callback ();
	}

	private void RestoreAnimatorEnabled()
	{
		for(int i = 0; i < infos.Length; i++){
			infos[i].animator.enabled = animatorEnableLog[i];
		}
	}
}
