/*
 * Holds back the quest's clear until a clear animation has played. When the judge manager raises
 * its clear callback, this optionally wipes drawn objects, blocks input, calls PreventGameClear
 * and fires the Animator's "Start" trigger.
 */
using UnityEngine;

[RequireComponent(typeof(AnimationEventListener))]
public class ClearAnimationController : MonoBehaviour
{
    public bool isRemoveDrawObjects;

	void Start ()
    {
        var _question = gameObject.GetComponent<QuestionBase>();
        var _anim = gameObject.GetComponent<Animator>();
        var _listener = gameObject.GetComponent<AnimationEventListener>();
        var _manager = gameObject.GetComponent<QuestionJudgeManager>();

        _manager.RegisterOnGameClearDelegate(() =>
        {
            if (isRemoveDrawObjects)
            {
                SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();
            }

            _question.SetIsReceiveInput(false);
            _manager.PreventGameClear();
            _anim.SetTrigger("Start");
        });

        // Once the listener reports the animation end, input comes back and the clear the earlier
        // handler held back is finally raised.
        _listener.onAnimationEndAction += delegate()
        {
            _question.SetIsReceiveInput(true);
            _manager.GameClear();
        };
	}
}
