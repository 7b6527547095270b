/*
 * Creates one QuestionElement on the clear_target object that reacts to trigger exit, with 4 as a
 * further Create argument. It compares clear_target with check_target by tag and is registered
 * with SetClearCount(true).
 */
using UnityEngine;

public class Question559 : QuestionBase
{
    private const string COLLISION = "Question559_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        GameObject l_ClearTarget = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement l_Element = QuestionElement.Create(l_ClearTarget, EventTarget.CollisionType.TRIGGER_EXIT, true, 4);
        // The tags here are literal strings, so the found object's tag is not read and no
        // check_target object is looked up in the scene.
        l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");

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
