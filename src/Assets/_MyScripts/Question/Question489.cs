/*
 * Sets up a collision clear check that reacts on trigger exit rather than trigger enter, with its
 * flag argument set to true. The other overrides only forward to QuestionBase, and CheckClear
 * returns m_GameClear.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(15)
/// なんとかゴール君
/// </summary>
public class Question489 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question489_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true);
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
