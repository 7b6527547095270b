using UnityEngine;

public class Question678 : QuestionBase {

	const string COLLISION = "Question678_Collision";	//ボールがゴールに触れたら

	protected override void Start()
	{
		base.Start ();
		var manager = QuestionJudgeManager.Create ();
        GameObject _gb_file = GameObject.Find("Ball");
        GameObject _gb_file2 = GameObject.Find("Goal");
        var fileryo = QuestionElement.Create(_gb_file2, EventTarget.CollisionType.TRIGGER_ENTER, true);
        fileryo.SetCompareAttribute(QuestionElement.CompareType.NAME, _gb_file2.name, _gb_file.name);
        manager.AddElement(fileryo);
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
