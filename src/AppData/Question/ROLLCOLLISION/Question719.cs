/*
 * Switches gravity to zero, then clears once every check_target object has reached a clear_target.
 * Each clear_target gets an EventTarget whose hit handler freezes an arriving target, fires its
 * Start trigger and records its instance ID in a shared list. GameClear is called when the list
 * size equals the number of targets. The reset delegate empties the list and starts
 * ResetCoroutine, which waits two frames, unfreezes the targets and sends Reset to any animator
 * not in an idle-tagged state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Question719 : QuestionBase 
{
    private const string COLLISION = "Question719_Collision";

    /// <summary>
    /// Set while a ResetCoroutine is waiting, so overlapping resets produce only one pending run.
    /// </summary>
    private bool mIsAnimatorReset;

    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        base.Start();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        GameObject[] _clears = GameObject.FindGameObjectsWithTag("clear_target");
        GameObject[] _targets = GameObject.FindGameObjectsWithTag("check_target");

        // One list shared by every goal's handler, so a target counted at one goal is ignored at
        // all the others.
        List<int> _hitted = new List<int>();

        foreach(GameObject go in _clears)
        {
            EventTarget _et = go.AddComponent<EventTarget>();

            void Hit(Collider2D pCollider)
            {
                GameObject _o = pCollider.gameObject;
                // Ignores objects that are not check_target and targets already recorded.
                if (!_o.tag.Equals("check_target") 
                    || _hitted.IndexOf(_o.GetInstanceID()) > -1)
                {
                    return;
                }

                //一度ゴールに着いたものは停止する
                Rigidbody2D _r = pCollider.gameObject.GetRigidbody();
                _r.isKinematic = true;

                Animator anim = _o.GetComponent<Animator>();
                anim.SetTrigger("Start");
                _hitted.Add(_o.GetInstanceID());

                // Example: with 4 targets, the fourth distinct arrival brings Count to 4 and calls
                // GameClear; repeat hits never raise the count.
                if (_hitted.Count == _targets.Length)
                {
                    GameClear();
                }
            }
            _et.AddOnHitAction(Hit);
        }

        RegisterResetDelegate(() => 
        {
            _hitted.Clear();
            StartCoroutine(ResetCoroutine());
        });
    }

    private IEnumerator ResetCoroutine() 
    {
        if (mIsAnimatorReset)
        {
            yield break;
        }
        mIsAnimatorReset = true;

        for (int _count = 0; _count < 2; _count++)
        {
            // Yielding null twice puts off the rest of the reset by two frames.
            yield return null;
        }
        // Cleared before the reset work, so a later reset can start a new run.
        mIsAnimatorReset = false;

        // Looked up again here, so the reset covers whatever is tagged check_target at this point.
        GameObject[] _check = GameObject.FindGameObjectsWithTag("check_target");
        foreach (GameObject _o in _check)
        {
            _o.GetRigidbody().isKinematic = false;

            Animator _anim = _o.GetComponent<Animator>();
            AnimatorStateInfo _info = _anim.GetCurrentAnimatorStateInfo(0);
            // Only animators outside an idle-tagged state get Reset, so no trigger is left pending
            // on animators that are already idle.
            if (!_info.IsTag("state_idle"))
            {
                _anim.SetTrigger("Reset");
            }
        }
    }

    //Use this for update.
    //Leave empty mean use BaseClass's Update().
    protected override void Update () 
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
