/*
 * One element on the clear_target object judges trigger-enter hits; it is created with true and a
 * count of 1 and added to a new judge manager. No compare attribute or callback is added to it.
 */
using UnityEngine;

public class Question590 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question590_Collision";
	//===================================================

	public Question590() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        GameObject _check_target = GameObject.FindGameObjectWithTag("check_target");
        GameObject _Target = GameObject.FindGameObjectWithTag("clear_target");

		QuestionElement _element = QuestionElement.Create(_Target,EventTarget.CollisionType.TRIGGER_ENTER,true, 1);
		_manager.AddElement(_element);

	}

	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
	}

	/// <summary>
	/// クリア判定をここで記述
	/// </summary>
	/// <returns>もし、クリアならばtrue</returns>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// クエスチョンリセット
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
