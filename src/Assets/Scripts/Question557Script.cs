/*
 * Counts the objects tagged check_target and passes that count to a trigger-exit clear check on a
 * new QuestionJudgeManager. With no such objects, the count passed is zero.
 */
using UnityEngine;

public class Question557 : QuestionBase
{
    private const string COLLISION = "Question557_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        GameObject[] l_AllTag = GameObject.FindGameObjectsWithTag("check_target");

        l_Manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true, l_AllTag.Length);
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
