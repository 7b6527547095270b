/*
 * Every clear_target object becomes an element that looks for trigger-enter hits from objects
 * tagged check_target. Each is created with a count of 1 and with SetIgnoreAreadyHited(true), and
 * all are added to one judge manager. The remaining overrides only call the base or return
 * m_GameClear.
 */
using UnityEngine;

public class Question595 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question595_Collision";
	//===================================================

	public Question595() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _manager = QuestionJudgeManager.Create();
		foreach (GameObject _go in GameObject.FindGameObjectsWithTag("clear_target")) {
			QuestionElement _element = QuestionElement.Create(_go,EventTarget.CollisionType.TRIGGER_ENTER,false,1);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, _go.tag, "check_target");
			_element.SetIgnoreAreadyHited(true);
			_manager.AddElement(_element);
		}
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
