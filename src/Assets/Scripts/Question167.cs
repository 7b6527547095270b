/*
 * Extends Question161, so a reset also locks still balls. At start it attaches a component to the
 * TARGET-tagged object, resolving its type from the COLLISION name. GameClear recolors the object
 * it is given with m_Color, raises its sorting order to 3 and sets m_GameClear.
 */
using UnityEngine;

/// <summary>
/// Question167
/// 
/// [遊び方]
/// 二つの足場からボールを転がして板に引っかけて固定して黒板に入れる
/// </summary>
public class Question167 : Question161
{

    private const string COLLISION = "Question167_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject target = GameObject.FindGameObjectWithTag(TARGET);
        target.AddComponent(System.Type.GetType(COLLISION));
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

    public void GameClear(GameObject _collider)
    {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;

        renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
