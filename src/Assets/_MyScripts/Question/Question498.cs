/*
 * Registers a collision check against the field object named field_bottom, then moves the object
 * named TextArea to (0, -4.45, 0). GameObject.Find returns null when that name is absent, and the
 * move then throws. The other overrides forward to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(24)
/// バンジージャンプマシーン
/// </summary>
public class Question498 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question498_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        var jManager = QuestionJudgeManager.Create();

        // 条件の設定
        jManager.SetCollisionToField("field_bottom");

        //テキストの座標を調整する
        GameObject.Find("TextArea").transform.position = new Vector3(0, -4.45f, 0);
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
