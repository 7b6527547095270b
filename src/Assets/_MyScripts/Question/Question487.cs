/*
 * Registers one trigger-enter collision check on a clear_target object through the judge manager.
 * The clear is then reported through m_GameClear, and the remaining overrides forward to
 * QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(13)
/// 宝石鉱山
/// </summary>
public class Question487 : QuestionBase {
    #region Constant

    private const string COLLISION = "Question487_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start() {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // FindGameObjectWithTag returns one clear_target object, so only that object is checked.
        // The flag is false, and clear_target and Untagged are passed as the compare pair.
        jManager.SetCollision(GameObject.FindGameObjectWithTag("clear_target"), EventTarget.CollisionType.TRIGGER_ENTER, false, "clear_target", "Untagged");
    }

    protected override void Update() {
        base.Update();
    }

    /// <summary>
    /// クリアしたかどうか
    /// </summary>
    /// <returns>クリアしたらtrue</returns>
    public override bool CheckClear() {
        return m_GameClear;
    }

    /// <summary>
    /// リセット時に呼ばれる
    /// </summary>
    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    #endregion
}
