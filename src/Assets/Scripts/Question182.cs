/*
 * Extends Question161, so a reset locks still balls. At start it attaches a component to the
 * TARGET-tagged object, resolving its type from the COLLISION name. GameClear tints the object it
 * is given with m_Color, raises its sorting order to 3 and sets m_GameClear, which CheckClear
 * returns.
 */
using UnityEngine;

/// <summary>
/// Question182
/// 
/// [遊び方]
/// 足場を動かして自分の頭の上にゴールを発生させて足場の周りが動かないようにして3秒間うごかなかったらクリアの問題
/// 必ず時間に挑戦してください
/// </summary>
public class Question182 : Question161
{

    private const string COLLISION = "Question182_Collision";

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
