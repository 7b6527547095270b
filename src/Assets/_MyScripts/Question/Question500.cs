/*
 * Creates a judge manager and registers a collision check against the field object named
 * field_left. Everything else is left to QuestionBase: CheckClear reports m_GameClear, and
 * ResetQuestion only forwards to the base reset.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(26)
/// ジャンプ台
/// </summary>
public class Question500 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question500_Collision";

    #endregion

    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        var jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetCollisionToField("field_left");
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
