/*
 * Builds its clear test from a QuestionJudgeManager: each QuestionElement is put on one collider,
 * reacts to trigger entry, and is compared by name against its own name and its partner's.
 */
using UnityEngine;

public class Question258 : QuestionBase
{
    private const string COLLISION = "Question258_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        judgeManager.SetClearCount(true);
        // index is also advanced inside the body, so the loop pairs collider0 with collider1 and
        // collider2 with collider3, then stops at 4.
        for(int index = 0; index < 4; ++index)
        {
            GameObject target1 = GameObject.Find("collider" + index++);
            GameObject target2 = GameObject.Find("collider" + index);
            QuestionElement element = target1.AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
            element.SetCompareAttribute(QuestionElement.CompareType.NAME, target1.name, target2.name);
            judgeManager.AddElement(element);
        }
    }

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
