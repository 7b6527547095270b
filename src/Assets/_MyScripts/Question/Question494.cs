/*
 * Holds every quest_item object in place and registers a collision check against the field object
 * named field_left. It then moves the object named TextArea to (-3.23, 0, 0). GameObject.Find
 * returns null when no such object exists, and the position write then throws.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(20)
/// 缶つぶし
/// </summary>
public class Question494 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question494_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // おさえるものを止める
        StandStillObject.InitAll("quest_item");

        // ジャッジの初期化
        var jManager = QuestionJudgeManager.Create();

        // 条件の設定(押す方)
        jManager.SetCollisionToField("field_left");

        //テキストの座標を調整する
        GameObject.Find("TextArea").transform.position = new Vector3(-3.23f, 0, 0);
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
