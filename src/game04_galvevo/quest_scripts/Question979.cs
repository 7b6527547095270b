/*
 * Builds the clear conditions when the scene starts. Each object tagged check_target is watched
 * for a trigger exit and compared by tag with KeepArea. BoxBottomCollider is watched for a trigger
 * enter and compared by name with BlockBottom.
 */
using UnityEngine;

public class Question979 : QuestionBase
{
	
	private const string COLLISION = "Question979_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

		QuestionJudgeManager manager = QuestionJudgeManager.Create();

		// GameObject.Find returns null for a missing name, so reading a tag or name below would
		// then throw.
		GameObject _keepArea = GameObject.Find ("KeepArea");
		GameObject _bottomCol = GameObject.Find ("BoxBottomCollider");
		GameObject _bottom = GameObject.Find ("BlockBottom");

		GameObject[] _checkTarget = GameObject.FindGameObjectsWithTag ("check_target");

		foreach (GameObject obj in _checkTarget) {
			QuestionElement _element = QuestionElement.Create (obj, EventTarget.CollisionType.TRIGGER_EXIT, false);
			_element.SetCompareAttribute (QuestionElement.CompareType.TAG, obj.tag, _keepArea.tag);
			// The targets start out counted as clear, unlike the bottom element.
			_element.SetDafaultClearState (true);
			manager.AddElement (_element);
		}

        QuestionElement _element2 = QuestionElement.Create(_bottomCol, EventTarget.CollisionType.TRIGGER_ENTER, false);
        _element2.SetCompareAttribute (QuestionElement.CompareType.NAME, _bottomCol.name, _bottom.name);
        manager.AddElement (_element2);

        // The registered callback is empty, so nothing extra runs on clear.
        manager.RegisterOnGameClearDelegate (delegate() {});
		manager.SetClearCount (true);

	}

	protected override void Update()
	{
		base.Update();
	}

	public override bool CheckClear()
	{
		// This returns the inherited flag and adds no check of its own.
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
