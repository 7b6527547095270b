/*
 * Switches the scene to zero gravity. Clear state comes from base QuestionBase logic through
 * m_GameClear.
 */
using UnityEngine;

/// <summary>
/// 無重力で行う設問
/// </summary>
public class Question1015 : QuestionBase {
    private const string COLLISION = "Question1015_Collision";

    protected override void Start()
    {
        // 無重力にする
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        // Gravity is set before base.Start runs.
        base.Start();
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
