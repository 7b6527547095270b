/*
 * Registers trigger-enter clear checking and attaches an AnchoredJointLineRenderer to the object
 * holding the first SpringJoint2D found in the scene.
 */
using UnityEngine;

/// <summary>
/// ロープが切れないように橋を渡りきろう！
/// </summary>
public class Question503 : QuestionBase
{
    private const string COLLISION = "Question503_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.TRIGGER_ENTER, false);

        // FindObjectOfType returns only one joint, so any further SpringJoint2D gets no renderer.
        var springJoint = GameObject.FindObjectOfType<SpringJoint2D>();

        springJoint.gameObject.AddComponent<AnchoredJointLineRenderer>();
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
