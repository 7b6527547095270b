using UnityEngine;

public class Question717 : QuestionBase 
{
    private const string COLLISION = "Question717_Collision";


    /// <summary>
    /// Called by Unity when program starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true, (int)(GameObject.FindGameObjectsWithTag("check_target").Length * 0.4f)).SetAboveRequireCount(true);
    }

    /// <summary>
    /// Called by Unity when this object is Update phase.
    /// </summary>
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
