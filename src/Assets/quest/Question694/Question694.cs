/*
 * Judges the question by a collision-enter element on Ball. The element compares the ball's own
 * tag with field_bottom. When the manager reports game clear, the field_bottom sprite is tinted
 * with m_Color.
 */
using UnityEngine;

public class Question694 : QuestionBase {

	const string COLLISION = "Question694_Collision";

	protected override void Start()
	{
		base.Start ();

        var _manager = QuestionJudgeManager.Create();

        var _ball = GameObject.Find("Ball");

        var _bottom = GameObject.FindGameObjectWithTag("field_bottom");
        // The renderer is looked up once here, so the clear delegate does not search the scene
        // again.
        var _bottomSpriteRenderer = _bottom.GetComponent<SpriteRenderer>();
        
        // The false argument differs from the elements in other questions that pass true.
        var _bottomElement = QuestionElement.Create(_ball, EventTarget.CollisionType.COLLISION_ENTER, false);
        _bottomElement.SetCompareAttribute(QuestionElement.CompareType.TAG, _ball.tag, "field_bottom");
        _manager.AddElement(_bottomElement);

        _manager.RegisterOnGameClearDelegate(() =>
        {
            _bottomSpriteRenderer.color = m_Color;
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
		base.ResetQuestion ();
	}
}
