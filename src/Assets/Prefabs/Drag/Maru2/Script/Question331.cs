/*
 * Runs StandStillObject.InitAll on the quest_item objects, then sets up a judge manager with a
 * clear count and a single element. That element watches the clear_target object for trigger
 * entry. A thin line is also drawn on the check_target object, and CheckClear reports the
 * inherited m_GameClear flag.
 */
using UnityEngine;

public class Question331 : QuestionBase
{
    private const string COLLISION = "Question331_Collision";

	// Use this for initialization
	protected override void Start () 
    {
        base.Start();

        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager judge = QuestionJudgeManager.Create();

        judge.SetClearCount(true);

        // Both tags must exist in the scene; a missing check_target makes the AddComponent call
        // below throw.
        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        var clearPoint = GameObject.FindGameObjectWithTag("clear_target");

        QuestionElement element = QuestionElement.Create(clearPoint, EventTarget.CollisionType.TRIGGER_ENTER,true);

        judge.AddElement(element);

        var checkTargetLine = checkTarget.AddComponent<AnchoredJointLineRenderer>();
        checkTargetLine.Width = 0.03f;
    }
	
	// Update is called once per frame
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
