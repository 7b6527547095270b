/*
 * Finds the single check_target object, attaches the component whose type name is held in
 * COLLISION, and tints its sprite with m_Color. GameClear is the public clear entry: it recolours
 * the sprite of the object it is given, raises its sorting order and sets m_GameClear, which
 * CheckClear returns.
 */
using UnityEngine;

/// <summary>
/// 12-1-4_Collision(3)
/// </summary>
public class Question48 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question48_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();
        
        GameObject _check_target = GameObject.FindGameObjectWithTag("check_target");
        // System.Type.GetType resolves the component type from its name string and returns null
        // when no type of that name is found.
        _check_target.AddComponent(System.Type.GetType(COLLISION));

        // スプライトの色を変更
        SpriteRenderer _spriteRenderer = _check_target.GetComponent<SpriteRenderer>();
        _spriteRenderer.color = m_Color;
    }

    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// クリアしたかどうか
    /// </summary>
    /// <returns>クリアしたらtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// リセット時に呼ばれる
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    /// <summary>
    /// クリア時呼ばれるメソッド
    /// </summary>
    public void GameClear(GameObject _collider)
    {
        SpriteRenderer _spriteRenderer = _collider.GetComponent<SpriteRenderer>();
        _spriteRenderer.color = m_Color;
        // Sorting order 3 draws the cleared sprite above sprites with lower orders in the same
        // sorting layer.
        _spriteRenderer.sortingOrder = 3;
        m_GameClear = true;
    }

    #endregion
}
