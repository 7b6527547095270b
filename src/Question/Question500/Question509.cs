/*
 * Uses the shared trigger-enter judge and adds one extra element on the first "quest_item" object,
 * compared by tag with "check_target" and given a default clear state of true. When that element
 * clears, the object handed to the action is painted white.
 */
using UnityEngine;
using CompareType = QuestionElement.CompareType;

/// <summary>
/// タワーを壊してみよう！
/// </summary>
public class Question509 : QuestionBase
{
    private const string COLLISION = "Question509_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();

        judgeManager.SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false);

        var enterObject = GameObject.FindGameObjectWithTag("quest_item");
        Debug.Log(enterObject);
        QuestionElement element = QuestionElement.Create(enterObject, EventTarget.TRIGGER_ENTER, false);

        element.SetCompareAttribute(CompareType.TAG, "quest_item", "check_target");
        element.SetDafaultClearState(true);
        element.AddOnClearAction( pObject =>  
        { 
            pObject.SetColor(new Color(1, 1, 1));
        });
        
        // Reset gives the "check_target" object back the question colour m_Color.
        RegisterResetDelegate(() =>
        {
            GameObject.FindGameObjectWithTag("check_target").SetColor(m_Color);
        });

        judgeManager.AddElement(element);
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
