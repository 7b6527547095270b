/*
 * Attaches the component whose type name is the COLLISION string to the check_target object and
 * tints that object with m_Color. GameClear is public; it tints the given object, draws it at
 * sorting order 3 and sets m_GameClear, which CheckClear reports.
 */
using UnityEngine;

/// <summary>
/// Question63 : アレるレンジャー
/// 初期位置のオブジェクトのみクリック可能
/// よくある当たり判定
/// </summary>
public class Question63 : QuestionBase
{
    private const string COLLISION = "Question63_Collision";

    public Question63() : base(){}

    protected override void Start()
    {
        base.Start();

		//グレーの所を取得
		GameObject _obj = GameObject.FindGameObjectWithTag( "check_target" );
        // The component type is looked up by name at runtime, so a class named
        // Question63_Collision must exist.
        _obj.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer _render = _obj.GetComponent<SpriteRenderer>();

		//色を変更する
		_render.color = m_Color;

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

    /// <summary>
    /// Sorting order 3 draws the tinted object above lower-ordered sprites.
    /// </summary>
    public void GameClear(GameObject _collider)
    {
		SpriteRenderer _render = _collider.GetComponent<SpriteRenderer>();
        _render.color = m_Color;
        _render.sortingOrder = 3;
        m_GameClear = true;
    }
}
