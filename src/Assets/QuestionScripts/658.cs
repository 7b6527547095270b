/*
 * Judges a stickman resting on a stand. Two hariyama objects start cleared and watch collision
 * entries against parts_stickman, tinting the stickman with m_Color when their clear action fires.
 * The reset callback restores white. A third element watches StickBtmCollider entering DaiTop,
 * with a rotation limit of 0 and 10 set on it.
 */
using UnityEngine;

public class Question658 : QuestionBase {
	private const string COLLISION = "Question658_Collision";

	public Question658() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject _stickBodyObj = GameObject.Find("parts_stickman");
        for(int i=0; i<2; i++) {
            GameObject _target = GameObject.Find("hariyama" + i);
            QuestionElement element = QuestionElement.Create(_target, EventTarget.CollisionType.COLLISION_ENTER, false);
            element.SetCompareAttribute(QuestionElement.CompareType.NAME, _target.name, _stickBodyObj.name);
            element.SetDafaultClearState(true);
            
            _manager.AddElement(element);

            // Both hariyama elements add the same tint action, so either one firing colors the
            // whole stickman.
            element.AddOnClearAction(pObject => {
                _stickBodyObj.SetColor(m_Color);
            });
        }

        GameObject stickBtmCollider = GameObject.Find("StickBtmCollider");
        GameObject daiTopCollider = GameObject.Find("DaiTop");

        QuestionElement triggerElement = QuestionElement.Create(stickBtmCollider, EventTarget.CollisionType.TRIGGER_ENTER, true);
        triggerElement.SetCompareAttribute(QuestionElement.CompareType.NAME, stickBtmCollider.name, daiTopCollider.name);
        triggerElement.SetClearRotationLimit(0, 10);
        _manager.AddElement(triggerElement);

        RegisterResetDelegate(() => {
            _stickBodyObj.SetColor(Color.white);
        });

        _manager.SetClearCount(true);
    }


	// Update is called once per frame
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
