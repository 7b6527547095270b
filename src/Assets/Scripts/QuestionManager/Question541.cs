/*
 * Judges the object tagged clear_target, which clears when it trigger-enters the object tagged
 * check_target; both tags are read from the found objects themselves. It also pushes that object
 * leftward at Start and again on every reset.
 */
using UnityEngine;

public class Question541 : QuestionBase {

	private const string COLLISION = "Question541_Collision";

	public Question541( ) {

	}

	protected override void Start( ) {
		base.Start();

        GameObject _globe = GameObject.FindGameObjectWithTag("clear_target");
        GameObject _check = GameObject.FindGameObjectWithTag("check_target");
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        QuestionElement _element = QuestionElement.Create(_globe, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, _globe.tag, _check.tag);
        _manager.AddElement(_element);
        _manager.SetClearCount(true);
        // AddForce without a mode uses ForceMode2D.Force, so the (-3000, 0) force acts over a
        // single physics step rather than as an instant velocity change.
        ExtendUtil.GetRigidbody(_globe).AddForce(new Vector2(-3000f, 0f));
        RegisterResetDelegate(()=>{
            ExtendUtil.GetRigidbody(_globe).AddForce(new Vector2(-3000f, 0f));
        });	}

	protected override void Update( ) {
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
