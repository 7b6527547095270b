/*
 * Sets up a question whose clear state comes from QuestionJudgeManager's collision-enter check,
 * which uses physical collisions rather than trigger events, with the other overrides deferring to
 * QuestionBase.
 */
using UnityEngine;
using CompareType = QuestionElement.CompareType;

/// <summary>
/// プレイヤーを衝突させたらクリア！
/// </summary>
public class Question522 : QuestionBase
{
    private const string COLLISION = "Question522_Collision";


    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.COLLISION_ENTER, false);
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
