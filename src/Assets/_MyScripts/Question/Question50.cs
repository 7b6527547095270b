/*
 * Attaches the component named by COLLISION to the clear_target object, and the sprite is not
 * tinted at start. GameClear, the public clear entry, recolours the given object's sprite with
 * m_Color and lifts it to sorting order 3. It also sets m_GameClear, which CheckClear returns.
 */
using UnityEngine;

/// <summary>
/// 12-1-4_Collision(5)
/// </summary>
public class Question50 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question50_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();
        
        GameObject _clear_target = GameObject.FindGameObjectWithTag("clear_target");
        // System.Type.GetType returns null when no type with the name in COLLISION is found.
        _clear_target.AddComponent(System.Type.GetType(COLLISION));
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
        _spriteRenderer.sortingOrder = 3;
        m_GameClear = true;
    }

    #endregion
}
