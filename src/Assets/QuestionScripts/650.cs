/*
 * Sets up two judge elements on the BeakerCollider0 and BeakerCollider1 triggers, both reacting to
 * trigger exits. The first compares by name against WhiteBall and starts cleared. The second
 * compares against RedBall and starts uncleared.
 */
using UnityEngine;

public class Question650 : QuestionBase {
	private const string COLLISION = "Question650_Collision";

	public Question650() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject _white = GameObject.Find("WhiteBall");
        GameObject _red = GameObject.Find("RedBall");

        // The i += 1 inside the body makes the loop run once: i = 0 selects BeakerCollider0, i
        // becomes 1 for BeakerCollider1, and the loop step then makes i 2, which ends the loop.
        for(int i = 0; i < 2; i++) {
            GameObject _target = GameObject.Find("BeakerCollider" + i);
            i += 1;
            GameObject _exitTarget = GameObject.Find("BeakerCollider" + i);
            QuestionElement ball = QuestionElement.Create(_target,
                EventTarget.CollisionType.TRIGGER_EXIT,
                true
                );
            ball.SetCompareAttribute(QuestionElement.CompareType.NAME, _target.name, _white.name);
            ball.SetDafaultClearState(true);
            _manager.AddElement(ball);

            QuestionElement smallBall = QuestionElement.Create(_exitTarget,
                EventTarget.CollisionType.TRIGGER_EXIT,
                true
                );
            smallBall.SetCompareAttribute(QuestionElement.CompareType.NAME, _exitTarget.name, _red.name);
            smallBall.SetDafaultClearState(false);
            _manager.AddElement(smallBall);
        }

        _manager.SetClearCount(true);
    }

    protected override void Update () {
		base.Update();
		
		
	}
	
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

}
