/*
 * Creates a judge manager and sets up a single trigger-enter collision clear check with its flag
 * argument set to true and no required count given. Every other override only forwards to
 * QuestionBase, and CheckClear reports m_GameClear.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(9)
/// 危ないよ逃げてぇ
/// </summary>
public class Question483 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question483_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        jManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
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
