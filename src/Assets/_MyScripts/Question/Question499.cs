/*
 * Runs in zero gravity with two kinds of judge element. Each check_target gets a trigger-exit
 * element that, once cleared, disables its collider and makes its rigidbody kinematic, and its
 * reset delegate undoes both. One more element on the clear_target area starts cleared and turns
 * uncleared while any drawn object, a child of the draw_root object, is inside it. hitObjects
 * holds those drawn objects' instance IDs and is shared by the enter, exit and reset handlers.
 */
using UnityEngine;

/// <summary>
/// 12-1-6_NoMoveCollision(25)
/// 蜘蛛の糸
/// </summary>
public class Question499 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question499_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        // 無重力化
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        // ジャッジの初期化
        QuestionJudgeManager jManager = QuestionJudgeManager.Create();

        // 条件の設定
        GameObject[] cTargets = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < cTargets.Length; i++)
        {
            // 通過チェック
            QuestionElement _element = QuestionElement.Create(cTargets[i], EventTarget.CollisionType.TRIGGER_EXIT, false);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "clear_target");

            // クリア時の処理
            _element.AddOnClearAction((GameObject pObject) =>
            {
                //要素のオブジェクトのコライダーをオフに
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
                // A kinematic body is not moved by forces or gravity, so a cleared target stays
                // where it is.
                _element.gameObject.GetRigidbody().isKinematic = true;
            });


            // One reset delegate per element restores that element's collider and non-kinematic
            // body.
            RegisterResetDelegate(() =>
            {
                //要素のオブジェクトのコライダーをオンに
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
                _element.gameObject.GetRigidbody().isKinematic = false;
            });

            jManager.AddElement(_element);
        }

        // Only the one clear_target object returned by FindGameObjectWithTag serves as the area.
        QuestionElement _areaElement = QuestionElement.Create(GameObject.FindGameObjectWithTag("clear_target"));
        _areaElement.AllDeleteColliderEvents();
        // With its collider events removed and its default state cleared, only the hit handlers
        // below change the area's IsClear.
        _areaElement.SetDafaultClearState(true);

        //なし領域に置いてはいけないルール
        var hitObjects = new System.Collections.Generic.List<int>();

        _areaElement.AddOnHitAction((Collider2D pCollider) =>
        {
            var add = pCollider.gameObject;
            var addParent = add.transform.parent;
            // Colliders without a parent are ignored; only children whose parent is tagged
            // draw_root count as drawn objects.
            if (addParent == null) return;
            var parentObject = addParent.gameObject;

            // The IndexOf test keeps each collider's ID in the list at most once, so repeated
            // enters from the same object add nothing.
            if (parentObject.tag.Equals("draw_root")
                && hitObjects.IndexOf(add.GetInstanceID()) == -1)
            {
                hitObjects.Add(add.GetInstanceID());
                _areaElement.IsClear = false;
            }
        }, (Collider2D pCollider) =>
        { 
            var sub = pCollider.gameObject;
            var subParent = sub.transform.parent;
            if (subParent == null) return;
            var parentObject = subParent.gameObject;

            if (parentObject.tag.Equals("draw_root")  &&
                hitObjects.IndexOf(sub.GetInstanceID()) > -1)
            {
                hitObjects.Remove(sub.GetInstanceID());
                // The area clears again only when the last tracked drawn object leaves. With two
                // inside, the first exit leaves one ID and IsClear stays false.
                if(hitObjects.Count == 0)
                {
                    _areaElement.IsClear = true;
                }
            }
        });

        // Reset empties the list so IDs from the previous attempt do not keep the area uncleared;
        // IsClear itself is not changed here.
        RegisterResetDelegate(() =>
        {
            hitObjects.Clear();
        });

        jManager.AddElement(_areaElement);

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
