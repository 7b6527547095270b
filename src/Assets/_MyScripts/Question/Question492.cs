/*
 * Switches the scene to zero gravity, then registers a trigger-exit collision clear check with its
 * flag set to false. Clearing is reported through m_GameClear, and the other overrides forward to
 * QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(18)
/// 伸び縮み
/// </summary>
public class Question492 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question492_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        // 無重力化
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        // Gravity is changed before base.Start, so the base setup runs with zero gravity already
        // in effect.
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, false);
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
