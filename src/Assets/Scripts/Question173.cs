/*
 * Switches to zero gravity before QuestionBase.Start and attaches a component to the CLEAR-tagged
 * object, resolving its type from the COLLISION name. CheckClear returns m_GameClear, and nothing
 * in this class sets that flag.
 */
using UnityEngine;

/// <summary>
/// Question173
/// 
/// [遊び方]
/// 無重力状態で中央の矢印でボールの軌道を変えて板の上について固定したらクリアの問題
/// </summary>
public class Question173 : QuestionBase
{

    private const string COLLISION = "Question173_Collision";

    // Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        GameObject obj = GameObject.FindGameObjectWithTag(CLEAR);
        obj.AddComponent(System.Type.GetType(COLLISION));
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
