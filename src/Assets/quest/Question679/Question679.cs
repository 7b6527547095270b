using UnityEngine;

public class Question679 : QuestionBase {

	const string COLLISION = "Question679_Collision";

	protected override void Start()
	{
		base.Start ();

		var manager = QuestionJudgeManager.Create ();
        GameObject _gb_file = GameObject.Find("Ball");
        GameObject _gb_file2 = GameObject.Find("Goal");
        var fileryo = QuestionElement.Create(_gb_file2, EventTarget.CollisionType.TRIGGER_ENTER, true,1);
        fileryo.SetCompareAttribute(QuestionElement.CompareType.NAME,_gb_file2.name,_gb_file.name);
        manager.AddElement(fileryo);

        manager.SetClearCount(true);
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
