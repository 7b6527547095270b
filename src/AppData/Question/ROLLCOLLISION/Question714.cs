/*
 * Clears when parts_hero reaches Goal. A trigger-enter element on Goal compares the tags of the
 * two objects and is handed to a new QuestionJudgeManager.
 */
using UnityEngine;

public class Question714 : QuestionBase 
{
    private const string COLLISION = "Question714_Collision";


    //Called by Unity when program starts.
    protected override void Start()
    {
        base.Start();

        GameObject ball = GameObject.Find("parts_hero");
        GameObject goal = GameObject.Find("Goal");

        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        QuestionElement element = QuestionElement.Create(goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
        // Matching is by tag, so any object sharing parts_hero's tag also counts.
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, goal.tag, ball.tag);
        manager.AddElement(element);
    }

    //Called by Unity when this object is Update phase.
    protected override void Update () 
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
