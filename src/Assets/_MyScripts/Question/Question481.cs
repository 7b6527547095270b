/*
 * Creates a judge manager and sets up a trigger-enter collision clear check. The required count is
 * the number of check_target objects present when Start runs. It is taken once, so objects tagged
 * later do not raise it, and with no such objects the count passed is zero.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(7)
/// 捕まえた泥棒の数
/// </summary>
public class Question481 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question481_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        //引数に「何個捕まっていればクリアとするか」を指定します。
        jManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, GameObject.FindGameObjectsWithTag("check_target").Length);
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
