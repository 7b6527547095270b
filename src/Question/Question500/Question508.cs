/*
 * Prepares the "quest_item" objects as StandStillObjects, registers trigger-enter clear checking,
 * and gives each item an AnchoredJointLineRenderer.
 */
using UnityEngine;

/// <summary>
/// アイテムを取得しながら、道を渡りきってみよう！
/// </summary>
public class Question508 : QuestionBase
{
    private const string COLLISION = "Question508_Collision";


    protected override void Start()
    {
        base.Start();

        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false);

        var items = GameObject.FindGameObjectsWithTag("quest_item");

        // Every object found with the "quest_item" tag gets its own renderer component, so no item
        // is skipped.
        for (int i = 0; i < items.Length; i++)
        {
            items[i].AddComponent<AnchoredJointLineRenderer>();
        }
    }


    protected override void Update()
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
