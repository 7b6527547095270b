/*
 * Prepares every "check_target" as a StandStillObject, requires as many trigger-enter clears as
 * there are such objects, and gives each one the question colour as its moveColor.
 */
using UnityEngine;

/// <summary>
/// 円の範囲を塗りつぶしましょう！
/// </summary>
public class Question507 : QuestionBase
{
    private const string COLLISION = "Question507_Collision";

    protected override void Start()
    {
        base.Start();

        var standStillObjects = StandStillObject.InitAll("check_target");

        // With four prepared targets, the required count passed here is 4.
        QuestionJudgeManager.Create()
                .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false, standStillObjects.Length);

        for (int i = 0; i < standStillObjects.Length; i++)
        {
            standStillObjects[i].moveColor = m_Color;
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
