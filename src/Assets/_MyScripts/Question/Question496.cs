/*
 * Creates a judge manager and registers a collision check against the field object named
 * field_left. Nothing is held in place and no text is moved. The remaining overrides only forward
 * to QuestionBase, and CheckClear returns m_GameClear.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(22)
/// 台車で運ぼう
/// </summary>
public class Question496 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question496_Collision";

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
