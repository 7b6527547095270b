/*
 * Sets up one trigger-enter QuestionElement on the clear_target object that compares its tag with
 * the check_target object's tag. It starts as not cleared and is registered with a new
 * QuestionJudgeManager using SetClearCount(false).
 */
using UnityEngine;

public class Question551 : QuestionBase
{
    private const string COLLISION = "Question551_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        // FindGameObjectWithTag returns null when no object has the tag, so both tags must exist
        // in the scene or reading .tag below throws.
        GameObject l_ClearTarget = GameObject.FindGameObjectWithTag("clear_target");
        GameObject l_CheckTarget = GameObject.FindGameObjectWithTag("check_target");
        QuestionElement l_Element = QuestionElement.Create(l_ClearTarget, EventTarget.CollisionType.TRIGGER_ENTER, true);
        l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, l_ClearTarget.tag, l_CheckTarget.tag);
        l_Element.SetDafaultClearState(false);
        l_Manager.AddElement(l_Element);
        l_Manager.SetClearCount(false);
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
