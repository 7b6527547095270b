/*
 * Turns gravity toward the bottom right, then attaches a component to the TARGET-tagged object,
 * resolving its type from the COLLISION name, and tints that object with m_Color. GameClear
 * recolors the object it is given, sets its sorting order to 3 and sets m_GameClear for
 * CheckClear.
 */
using UnityEngine;

/// <summary>
/// Question176
/// 
/// [遊び方]
/// 右下に重力がかかっている状態でボールを板に引っかけて赤ワクに入れて板を塗ってクリアの問題
/// </summary>
public class Question176 : QuestionBase
{

    private const string COLLISION = "Question176_Collision";

	// Use this for initialization
    protected override void Start()
    {
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.BOTTOM_RIGHT);

        base.Start();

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

        // Order 3 draws the sprite above lower orders in its sorting layer.
        renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
