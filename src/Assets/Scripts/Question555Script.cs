/*
 * Calls StandStillObject.InitAll for quest_item, then pairs the objects named Collider_0 to
 * Collider_3 into two trigger-enter QuestionElements compared by tag. Both are registered with
 * SetClearCount(true).
 */
using UnityEngine;

public class Question555 : QuestionBase
{
    private const string COLLISION = "Question555_Collision";

    protected override void Start()
    {
        base.Start();
        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        // The body also advances i, so two passes run. i=0 pairs Collider_0 with Collider_1 and
        // leaves i=1; i=2 pairs Collider_2 with Collider_3 and leaves i=3. Only this second
        // element gets the 0 to 3 rotation limit.
        for (int i = 0; i < 4; i++)
        {
            GameObject l_ClearTarget = GameObject.Find("Collider_" + i);
            GameObject l_CheckTarget = GameObject.Find("Collider_" + ++i);
            QuestionElement l_Element = QuestionElement.Create(l_ClearTarget, EventTarget.CollisionType.TRIGGER_ENTER, true);
            l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, l_ClearTarget.tag, l_CheckTarget.tag);
            if (i >= 2)
                l_Element.SetClearRotationLimit(0.0f, 3.0f);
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
