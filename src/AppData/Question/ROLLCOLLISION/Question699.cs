/*
 * Sets gravity to zero, then registers one judging element on the scene object named rectangle
 * that watches trigger-enter collisions compared by tag against quest_item; CheckClear reports the
 * inherited m_GameClear flag.
 */
using UnityEngine;

public class Question699 : QuestionBase 
{
    private const string COLLISION = "Question699_Collision";

    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        base.Start();
        GameObject rectangle = GameObject.Find("rectangle");

        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        // The count is taken once at start, so with 4 quest_item objects in the scene the element
        // receives 4.
        int itemCount = GameObject.FindGameObjectsWithTag("quest_item").Length;

        QuestionElement _elem = QuestionElement.Create(rectangle,EventTarget.CollisionType.TRIGGER_ENTER,true, itemCount);
        _elem.SetCompareAttribute(QuestionElement.CompareType.TAG, rectangle.tag, "quest_item");
        manager.AddElement(_elem);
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
