/*
 * Colors the object tagged TARGET with m_Color at start and attaches a component to the object
 * tagged CLEAR, resolving the component's type from the COLLISION name. GameClear recolors the
 * object it is given, raises its sorting order and sets m_GameClear, which CheckClear returns.
 */
using UnityEngine;

/// <summary>
/// Question158
/// 
/// [遊び方]
/// ナナメのゴールにボールを入れると透明化してゴールになる
/// </summary>
public class Question158 : QuestionBase
{

    private const string COLLISION = "Question158_Collision";

    // Use this for initialization
    protected override void Start()
    {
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

        // A sortingOrder of 3 draws this sprite above sprites in the same sorting layer whose
        // order is lower.
        renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
