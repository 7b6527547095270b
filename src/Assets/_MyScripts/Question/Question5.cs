/*
 * Attaches the component named by COLLISION to the check_target object and tints its sprite, then
 * clears once the clear-count animator reaches a given state. ColliderStay sets INIT_KEY false and
 * RESET_KEY true on that animator, and ColliderExit sets RESET_KEY false. Update marks m_GameClear
 * when the animator's first layer is in the state named END_ANIME_NAME.
 */
using UnityEngine;

/// <summary>
/// 12-1-4_Collision(1)
/// </summary>
public class Question5 : QuestionBase
{
    #region Constant

    private const string COLLISION = "Question5_Collision";

    #endregion


    #region MonoBehaviour methods

    protected override void Start()
    {
        base.Start();
        
        GameObject _check_target = GameObject.FindGameObjectWithTag("check_target");
        _check_target.AddComponent(System.Type.GetType(COLLISION));

        // スプライトの色を変更
        SpriteRenderer _spriteRenderer = _check_target.GetComponent<SpriteRenderer>();
        _spriteRenderer.color = m_Color;
    }

    protected override void Update()
    {
        base.Update();

        // クリアしたなら何もしない
        if (m_GameClear == false)
        {
            // クリアカウントが終了したかどうか
            bool isClearFinish = m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME);

            // Once m_GameClear is true the state check is skipped, so later animator states cannot
            // undo the clear here.
            if (isClearFinish)
            {
                m_GameClear = true;
            }
        }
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
    /// 自作コライダーの衝突中呼ばれる
    /// </summary>
    public void ColliderStay()
    {
        // INIT_KEY is turned off and RESET_KEY on while contact lasts; only ColliderExit releases
        // RESET_KEY again.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    /// <summary>
    /// 自作コライダーの衝突後呼ばれる
    /// </summary>
    public void ColliderExit()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

    #endregion
}
