/*
 * Creates a judge manager, calls SetClearCount(true) on it, and registers one goal, Goal0. The
 * goal is a trigger-enter element that compares tags against check_target.
 */
using UnityEngine;

public class Question840 : QuestionBase {

    Color m_White = new Color(1,1,1);

    // Use this for initialization
    const string COLLISION = "Question840_Collision";
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        judgeManager.SetClearCount(true);

        GameObject goal = GameObject.Find("Goal0");
        GameObject obj = GameObject.Find("parts_moai");

        QuestionElement goalElement = QuestionElement.Create(goal, EventTarget.CollisionType.TRIGGER_ENTER,false);
            // This goal compares by TAG, the goal's own tag against check_target, so any object
            // with that tag can satisfy it.
            goalElement.SetCompareAttribute(QuestionElement.CompareType.TAG, goal.tag,"check_target");
        judgeManager.AddElement(goalElement);
    }
	
	// Update is called once per frame
	protected override void Update () {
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
