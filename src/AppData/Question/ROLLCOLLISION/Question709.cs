/*
 * Builds a single trigger element on Goal that matches tags against quest_item, starts in the
 * cleared state and uses the manager's clear count. SearchAllAme adds up the child counts of
 * AmeGrp0 and AmeGrp1. A reset delegate turns the goal collider off and on again.
 */
using UnityEngine;

public class Question709 : QuestionBase
{
    private const string COLLISION = "Question709_Collision";


    /// <summary>
    /// Called by Unity when program starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        GameObject goal = GameObject.Find("Goal");
        GameObject ameTrgObj = GameObject.Find("AmeTrigger");


        //クイズの状態をチェックするマネージャのインスタンス
        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        //落下させる雨粒の数を計算して取得
        int _objs = SearchAllAme();

        //ゴールとの接触を確認するエレメントの作成
        QuestionElement _element = QuestionElement.Create(goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _element.SetDafaultClearState(true);
        _element.SetAboveRequireCount(true);
        _element.SetCompareAttribute(QuestionElement.CompareType.TAG, goal.tag, "quest_item");
        manager.AddElement(_element);
        RegisterResetDelegate(() => 
        {
            //エレメントの当たり判定再設定
            Collider2D c2d = _element.gameObject.GetComponent<Collider2D>();
            // Toggling the collider lets objects still overlapping the goal be reported as
            // entering again after a reset.
            c2d.enabled = false;
            c2d.enabled = true;
        });
        manager.SetClearCount(true);
    }

    //落下物の数を求めるメソッド
    private int SearchAllAme()
    {
        Transform ameGrp1 = GameObject.Find("AmeGrp0").transform;
        Transform ameGrp2 = GameObject.Find("AmeGrp1").transform;

        // childCount counts direct children only. Example: 5 under AmeGrp0 and 7 under AmeGrp1
        // return 12.
        return ameGrp1.childCount + ameGrp2.childCount;
    }

    /// <summary>
    /// Called by Unity when this object is Update phase.
    /// </summary>
    protected override void Update () 
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
