using UnityEngine;

public class Question684 : QuestionBase {

	//ボールがゴールと接触する
	const string COLLISION = "Question684_Collision";

	protected override void Start()
	{
		base.Start ();

        var manager = QuestionJudgeManager.Create();
        GameObject _0 = GameObject.Find("Ball");
        GameObject _0_ = GameObject.Find("Goal");
        var _22 = QuestionElement.Create(_0, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _22.SetCompareAttribute(QuestionElement.CompareType.NAME, _0.name, _0_.name);
        manager.AddElement(_22);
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
