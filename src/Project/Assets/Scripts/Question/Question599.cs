/*
 * Sets up this question's clear condition on trigger-exit events from the object named Collider_0,
 * filtered by the check_target tag, and leaves the clear state to the base class flag.
 */
using UnityEngine;

public class Question599 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question599_Collision";
    //===================================================

    public Question599() { }
    protected override void Start()
    {
        // 基底クラスで初期化
        base.Start();

        // 判定執行クラスのインスタンス生成
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
		GameObject exitArea = GameObject.Find ("Collider_0");
		// The tagged objects are counted once here at Start, so objects given the tag later are
		// not included in this count.
		int checkTargetCount = GameObject.FindGameObjectsWithTag ("check_target").Length;
		QuestionElement _element = QuestionElement.Create(exitArea,EventTarget.CollisionType.TRIGGER_EXIT,true, checkTargetCount);
		_element.SetCompareAttribute(QuestionElement.CompareType.TAG, exitArea.tag, "check_target");
		_manager.AddElement(_element);
		_manager.SetClearCount(true);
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
        // No check is done here; the result is whatever the base class has set in m_GameClear.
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
