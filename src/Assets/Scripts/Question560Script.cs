/*
 * Sets up a trigger-enter clear check with false as its second argument, then adds an
 * AnchoredJointLineRenderer to the check_target object.
 */
using UnityEngine;

public class Question560 : QuestionBase
{
    private const string COLLISION = "Question560_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);
        // FindGameObjectWithTag returns null when nothing has the tag, so the scene must hold a
        // check_target object or the next line throws.
        GameObject l_Target = GameObject.FindGameObjectWithTag("check_target");
        l_Target.AddComponent<AnchoredJointLineRenderer>();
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
