/*
 * Clears when the object tagged check_target passes through the clear_target zone from one side
 * target to the other. Start builds a single judge element on that object and removes its existing
 * collider events. It then installs two callbacks that share two lists. The first callback logs
 * contacts with the left or right target, and the second logs leaving them. When the object leaves
 * the middle target, the second callback compares the logs and either marks the element clear or
 * wipes both logs.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(12)
/// 小さな海を
/// </summary>
public class Question486 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question486_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        GameObject dolphin = GameObject.FindGameObjectWithTag("check_target");
        // The order fixes the index checks below: 0 is left, 1 is right, 2 is the middle
        // clear_target. Any other collider gives IndexOf -1 and is ignored.
        GameObject[] cTargets = new GameObject[] {
            GameObject.FindGameObjectWithTag("left_clear_target"),
            GameObject.FindGameObjectWithTag("right_clear_target"),
            GameObject.FindGameObjectWithTag("clear_target")
        };
        // Both lists live only in these closures and are emptied only by the reset branch below,
        // so they build up across several passes until the middle target is left.
        var enterLog = new System.Collections.Generic.List<GameObject>();
        var exitLog = new System.Collections.Generic.List<GameObject>();
        QuestionElement _dolphinElement = QuestionElement.Create(dolphin);
        _dolphinElement.AllDeleteColliderEvents();
        _dolphinElement.AddOnHitAction(
            (Collider2D pCollider) => {
                var target = pCollider.gameObject;

                var index = System.Array.IndexOf(cTargets, target);
                if(index == 0 || index == 1)
                {
                    enterLog.Add(target);
                }

            },(Collider2D pCollider)=> {
                var target = pCollider.gameObject;

                var index = System.Array.IndexOf(cTargets, target);
                if (index == 0 || index == 1)
                {
                    exitLog.Add(target);
                }
                else if (index == 2)
                {
                    // Clear needs at least one logged side contact and one logged side exit, with
                    // the first side contacted differing from the last side left. For example,
                    // enterLog [L, R] with exitLog [L, R] gives L != R and clears. Entering and
                    // leaving L only gives L == L, so both logs are reset.
                    if (enterLog.Count > 0 && exitLog.Count > 0 && enterLog[0] != exitLog[exitLog.Count - 1])
                    {
                        _dolphinElement.IsClear = true;
                    }
                    else
                    {
                        enterLog.Clear();
                        exitLog.Clear();
                    }
                }
            });
        jManager.AddElement(_dolphinElement);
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
