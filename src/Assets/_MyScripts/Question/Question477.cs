/*
 * Registers two trigger-enter judge elements, each linking a pair of scene objects found by name,
 * and turns on the judge manager's clear counting. Each element compares by name, with the start
 * object's name and the end object's name as the pair.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(3)
/// オセロゲーム
/// </summary>
public class Question477 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question477_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        var jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetClearCount(true);

        // 通過チェック
        for (int i = 0; i < 4; i++)
        {
            var start = GameObject.Find("collider" + i);
            // The prefix ++i advances the counter a second time inside each pass, so the loop runs
            // twice and pairs collider0 with collider1, then collider2 with collider3.
            // GameObject.Find returns null for a missing name, and reading .name below then
            // throws.
            var end = GameObject.Find("collider" + ++i);

            QuestionElement _element = QuestionElement.Create(start, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, start.name, end.name);
            jManager.AddElement(_element);
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// クリアしたかどうか
    /// </summary>
    /// <returns>クリアしたらtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// リセット時に呼ばれる
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    #endregion
}
