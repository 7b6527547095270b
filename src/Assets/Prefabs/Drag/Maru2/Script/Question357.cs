/*
 * Sets up a judge manager with a clear count and one QuestionElement added as a component to the
 * check_target object. The element is set for trigger entry and compares tags between check_target
 * and field_bottom. CheckClear reports the inherited m_GameClear.
 */
using UnityEngine;

public class Question357 : QuestionBase
{
    private const string COLLISION = "Question357_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();

		judge.SetClearCount(true);

        var checkTarget = GameObject.FindGameObjectWithTag("check_target");
        // Init and SetCompareAttribute both run before AddElement, so the element is fully
        // configured when the judge receives it.
        var element = checkTarget.AddComponent<QuestionElement>();
        element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
        judge.AddElement(element);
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
