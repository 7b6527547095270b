/*
 * Sets up StandStillObject handling for quest_item objects and six clear elements with clear
 * counting enabled. ColliderBall0 and ColliderBall1 start clear and react to trigger exit,
 * ColliderBall2 starts unclear and reacts to trigger entry, all comparing the item and
 * clear_target tags. BottomCollider0 to 2 react to trigger entry, comparing check_target and
 * field_bottom.
 */
using UnityEngine;

/// <summary>
/// Question626 : ステれ違わない！？
/// 引かれた線を通り、同じ座標の色違いのオブジェクトとぶつけられるか
/// 点線をクリアしたら、ボールが発射される
/// </summary>
public class Question626 : QuestionBase
{
    private const string COLLISION = "Question626_Collision";

    public Question626() : base(){}

    protected override void Start()
    {
        base.Start();

        StandStillObject[] _passers = StandStillObject.InitAll("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        for (int i = 0; i < 3; i++)
        {
            GameObject _ball = GameObject.Find("ColliderBall" + i);
            EventTarget.CollisionType _type;
            bool _state;
            // The first two balls take the exit type with a clear default; the third takes the
            // entry type with an unclear default.
            if (i < 2)
            {
              _type = EventTarget.CollisionType.TRIGGER_EXIT;
              _state = true;
        }
            else
            {               
               _type = EventTarget.CollisionType.TRIGGER_ENTER;
               _state = false;
            }

            QuestionElement _element = QuestionElement.Create(_ball, _type, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "item", "clear_target");
            _element.SetDafaultClearState(_state);

            _manager.AddElement(_element);
        }

		for(int i = 0; i < 3; i++) 
		{
			GameObject _ball = GameObject.Find("BottomCollider"+i);

            QuestionElement _element = QuestionElement.Create(_ball, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
            _manager.AddElement(_element);
		}

        _manager.SetClearCount(true);
    }

	protected override void Update()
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
