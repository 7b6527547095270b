/*
 * Every clear_target object becomes an element that judges trigger-enter hits from objects tagged
 * check_target; each is created with true as its third argument, and all are added to one judge
 * manager. No callbacks or reset delegates are added, so the remaining overrides only call the
 * base or return m_GameClear.
 */
using UnityEngine;

public class Question598 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question598_Collision";
	//===================================================

	public Question598() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();
        // 判定執行クラスのインスタンス生成
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

		foreach (GameObject _go in GameObject.FindGameObjectsWithTag("clear_target")) {
			QuestionElement _element = QuestionElement.Create(_go,EventTarget.CollisionType.TRIGGER_ENTER,true);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, _go.tag, "check_target");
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
