/*
 * Turns gravity upward, then attaches a component to the TARGET-tagged object, resolving its type
 * from the COLLISION name, and tints that object with m_Color. GameClear recolors the object it is
 * given, sets its sorting order to 3 and sets m_GameClear for CheckClear.
 */
using UnityEngine;

/// <summary>
/// Question175
/// 
/// [遊び方]
/// 重力が上方向に向いている状態でボールを赤枠の中に入れて色つきの棒を塗ってクリアの問題
/// </summary>
public class Question175 : QuestionBase
{

    private const string COLLISION = "Question175_Collision";

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.TOP);

        base.Start();

        // FindGameObjectWithTag returns a single active object, so if several share the tag only
        // one gets the component.
        GameObject target = GameObject.FindGameObjectWithTag(TARGET);
        target.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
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
