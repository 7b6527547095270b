/*
 * Judges an ignition puzzle around the object named Ball. Objects sharing Ball's tag become
 * StandStillObjects, Stick3Collider clears on trigger entry from Ball, and stick0 and stick1 are
 * collision-entry elements comparing with Ball that start in a clear state. Each stick is tinted
 * with m_Color by its clear action, and a reset delegate turns it white. Clear counting is enabled
 * after all elements are added.
 */
using UnityEngine;

/// <summary>
/// Question631 : ステ業は大爆発
/// 点火剤を先端に当てて引火させる
/// </summary>
public class Question631 : QuestionBase
{
    private const string COLLISION = "Question631_Collision";

    public Question631() : base(){}

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

		GameObject _ball = GameObject.Find("Ball");
        // Uses Ball's own tag, so every object with that tag is included.
        StandStillObject[] _passers = StandStillObject.InitAll (_ball.tag);

		GameObject _target = GameObject.Find("Stick3Collider");
        QuestionElement _element = QuestionElement.Create(_target, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _element.SetCompareAttribute(QuestionElement.CompareType.NAME, _target.name, _ball.name);
        _manager.AddElement(_element);

        // The stick elements start clear by default, so they count as clear before any contact.
        for(int i = 0; i < 2; i++)
		{
            GameObject _obj = GameObject.Find("stick"+i);
            QuestionElement _sElement = QuestionElement.Create(_obj, EventTarget.CollisionType.COLLISION_ENTER, false);
            _sElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _obj.name, _ball.name);
            _sElement.SetDafaultClearState(true);
            _sElement.AddOnClearAction(delegate(GameObject pObject)
                                       {
                ExtendUtil.SetColor(_sElement.gameObject, m_Color);
            });

            RegisterResetDelegate(delegate {

                ExtendUtil.SetColor(_sElement.gameObject, Color.white);

            });

            _manager.AddElement(_sElement);
        }

        _manager.SetClearCount(true);

    }

	/// <summary>
	/// Updates the frame.
	/// </summary>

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
