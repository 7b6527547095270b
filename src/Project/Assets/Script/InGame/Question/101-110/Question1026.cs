/*
 * Runs a question in zero gravity. The clear result is whatever m_GameClear holds.
 */
using UnityEngine;

/// <summary>
/// 無重力で行う設問
/// </summary>
public class Question1026 : QuestionBase {

    private const string COLLISION = "Question1026_Collision";

    protected override void Start()
    {
        // Zero gravity is applied after base.Start has finished.
        base.Start();

        // 無重力にする
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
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
