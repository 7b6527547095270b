/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's trigger-enter collision
 * check, with every other override deferring to QuestionBase.
 */
using UnityEngine;

/// <summary>
/// 足場ブロックを作成して、開閉スイッチに衝突させよう！
/// </summary>
public class Question510 : QuestionBase
{
    private const string COLLISION = "Question510_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false);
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
