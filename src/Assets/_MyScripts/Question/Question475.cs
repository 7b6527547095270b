/*
 * Holds every check_target object in place, then gives each one an anchored joint line renderer
 * and its own trigger-enter judge element in the judge manager created in Start. Each element
 * compares tags with check_target and clear_target as the pair. When an element clears, its own
 * object is recoloured with m_Color. StandStillObject.InitAll runs before the judge manager and
 * elements are created.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(1)
/// 変化する障害物
/// </summary>
public class Question475 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question475_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // 動かないタグのオブジェクトは止める
        StandStillObject.InitAll("check_target");

        // ジャッジの初期化
        var jManager = QuestionJudgeManager.Create();

        // 条件の設定
        GameObject[] cTargets = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < cTargets.Length; i++) {
            cTargets[i].AddComponent<AnchoredJointLineRenderer>();

            // 通過チェック
            QuestionElement _element = QuestionElement.Create(cTargets[i], EventTarget.CollisionType.TRIGGER_ENTER, false);
            // The comparison is by tag, with check_target and clear_target passed as the two tags
            // to match.
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");

            // クリア時の処理(色変える)
            _element.AddOnClearAction((GameObject pObject) =>
            {
                // The lambda captures this pass's _element, so a clear recolours only that
                // element's object rather than the pObject argument.
                _element.gameObject.SetColor(m_Color);
            });

            // Each check_target becomes a separate element, so the manager judges as many elements
            // as there are tagged objects when Start runs.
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
