/*
 * Prepares the "quest_item" objects as StandStillObjects and then registers trigger-enter clear
 * checking, while the other overrides defer to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// エリアに現れるアイテムを取得しましょう！
/// </summary>
public class Question506 : QuestionBase
{
    private const string COLLISION = "Question506_Collision";


    protected override void Start()
    {
        base.Start();

        // InitAll runs before the judge manager is created, so the items are already prepared when
        // checking is registered.
        StandStillObject.InitAll("quest_item");


        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, true);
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
