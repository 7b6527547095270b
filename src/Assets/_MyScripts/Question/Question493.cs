/*
 * Holds every quest_item object in place, then registers one trigger-enter judge element per
 * clear_target object, comparing clear_target against check_target. When an element clears, its
 * sprite and collider are switched off, so it vanishes and stops colliding. A reset delegate
 * registered for the same element switches both back on. Finally each quest_item gains an anchored
 * joint line renderer.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(19)
/// オセロゲーム(光るvver)
/// </summary>
public class Question493 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question493_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();

        // 抑えるものを止める
        StandStillObject.InitAll("quest_item");

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        GameObject[] cTargets = GameObject.FindGameObjectsWithTag("clear_target");
        for (int i = 0; i < cTargets.Length; i++)
        {
            // 通過チェック
            QuestionElement _element = QuestionElement.Create(cTargets[i], EventTarget.CollisionType.TRIGGER_ENTER, false);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");

            // クリア時の処理
            _element.AddOnClearAction((GameObject pObject) =>
            {
                //要素のオブジェクトのレンダラーと、あたり判定をオフに
                _element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                // With its Collider2D off, the object raises no further trigger events until the
                // reset delegate turns it back on.
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
                
            });


            // One reset delegate is registered per element, each capturing its own _element from
            // this pass of the loop.
            RegisterResetDelegate(() =>
            {
                //要素のオブジェクトのレンダラーと、あたり判定をオンに
                _element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
            });

            jManager.AddElement(_element);
        }

        // This search repeats the same tag that StandStillObject.InitAll used above, so it covers
        // the objects that were held in place.
        foreach (var target in GameObject.FindGameObjectsWithTag("quest_item"))
        {
            //AnchoredJointLineRendererコンポーネントをくっつける
            target.AddComponent<AnchoredJointLineRenderer>();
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
