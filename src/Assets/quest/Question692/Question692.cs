/*
 * Judges clear without judge elements. An EventTarget added to this object runs a per-frame
 * delegate. The delegate checks whether the BreakObject on each check_target's parent reports
 * IsBreak, and calls GameClear when all of them do.
 */
using UnityEngine;

public class Question692 : QuestionBase {

	const string COLLISION = "Question692_Collision";

	protected override void Start()
	{
		base.Start ();

        var _manager = QuestionJudgeManager.Create();

        var _trigger = base.gameObject.AddComponent<EventTarget>();

        // The targets are collected once at Start; objects tagged later are not checked.
        var _targets = GameObject.FindGameObjectsWithTag("check_target");

        _trigger.AddOnUpdateDelegate( ( int pFrame ) =>
        {
            int _clearCount = 0;
            foreach( var _target in _targets )
            {
                // The break state lives on each target's parent, not on the tagged object itself.
                var _break = _target.transform.parent.gameObject.GetComponent<BreakObject>();
                if (_break.IsBreak)
                {
                    _clearCount++;
                }
            }

            // Example: with 3 targets and 2 broken, the count is 2 and nothing happens. With no
            // tagged targets, 0 equals 0 and GameClear is called on the first update. GameClear
            // runs again on every update while all targets stay broken.
            if( _clearCount == _targets.Length )
            {
                GameClear();
            }
        });
	}

	protected override void Update () {
		base.Update ();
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
