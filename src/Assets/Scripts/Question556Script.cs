/*
 * Calls StandStillObject.InitAll for check_target, then makes one trigger-enter QuestionElement on
 * the clear_target object that compares its tag with the check_target object's tag. It is
 * registered with SetClearCount(true).
 */
using UnityEngine;

public class Question556 : QuestionBase
{
    private const string COLLISION = "Question556_Collision";

    protected override void Start()
    {
        base.Start();
        StandStillObject.InitAll("check_target");

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        GameObject l_CheckTarget = GameObject.FindGameObjectWithTag("check_target");
        GameObject l_ClearTarget = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement l_Element = QuestionElement.Create(l_ClearTarget, EventTarget.CollisionType.TRIGGER_ENTER, true);
        l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, l_ClearTarget.tag, l_CheckTarget.tag);
        // No SetDafaultClearState call is made here, so the element keeps whatever starting clear
        // state QuestionElement.Create gives it.
        l_Manager.AddElement(l_Element);
        l_Manager.SetClearCount(true);

    }

    // Update is called once per frame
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
