/*
 * Sets zero gravity through the GravityManagerScript singleton before QuestionBase.Start runs. It
 * then tints the TARGET object and attaches a component to the CLEAR object, resolving its type
 * from the COLLISION name. GameClear recolors the object it is given with m_Color, raises its
 * sorting order and sets m_GameClear, which CheckClear returns.
 */
using UnityEngine;

/// <summary>
/// Question171
/// 
/// [遊び方]
/// 無重力状態でボールを矢印が書いてある黒板に運んでゴールに入れてクリアの問題
/// </summary>
public class Question171 : QuestionBase
{

    private const string COLLISION = "Question171_Collision";

	// Use this for initialization
    protected override void Start()
    {
        // Gravity changes before base.Start, so the base setup runs after the switch.
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        GameObject target = GameObject.FindGameObjectWithTag(TARGET);
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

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

    public void GameClear(GameObject _collider)
    {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

        renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
