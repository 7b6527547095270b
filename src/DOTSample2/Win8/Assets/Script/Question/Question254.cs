/*
 * Only attaches the collision component to the clear target; nothing in this class sets the clear
 * flag, so CheckClear returns whatever m_GameClear gets elsewhere.
 */
using UnityEngine;

public class Question254 : QuestionBase
{
    private const string COLLISION = "Question254_Collision";

    protected override void Start()
    {
        base.Start();
        GameObject target = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        target.AddComponent(System.Type.GetType(COLLISION));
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
