/*
 * Builds one clear condition at start: a trigger-enter QuestionElement on the object named
 * Collider0 compares its tag with the tag of Collider1 and starts as not cleared. It is then
 * handed to a new QuestionJudgeManager with SetClearCount(true).
 */
using UnityEngine;

public class Question547 : QuestionBase
{
    private const string COLLISION = "Question547_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        // The body also advances i, so the loop runs once. i=0 finds Collider0, then ++i makes i=1
        // and finds Collider1, and the loop's i++ gives 2, which ends it.
        for (int i = 0; i < 2; i++)
        {
            GameObject l_ClearTarget = GameObject.Find("Collider" + i);
            GameObject l_CheckTarget = GameObject.Find("Collider" + ++i);
            QuestionElement l_Element = QuestionElement.Create(l_ClearTarget, EventTarget.CollisionType.TRIGGER_ENTER, true);
            l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, l_ClearTarget.tag, l_CheckTarget.tag);
            l_Element.SetDafaultClearState(false);
            l_Manager.AddElement(l_Element);
        }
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
