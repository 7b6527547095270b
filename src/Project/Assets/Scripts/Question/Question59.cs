/*
 * Attaches the Question59_Collision component, found by its type name, to the check_target object
 * and tints that object's sprite with m_Color. Clearing is driven by the clear-count animator.
 * Update sets m_GameClear once the animator's layer 0 state is END_ANIME_NAME. CheckStart sets
 * INIT_KEY and RESET_KEY to false, and CheckEnd sets RESET_KEY to true.
 */
using UnityEngine;

public class Question59 : QuestionBase
{
    //===================================================
    // コライダーのイベント
    private const string COLLISION = "Question59_Collision";
    //===================================================
    //default
    public Question59() { }

    protected override void Start()
    {
        // 基底クラスで初期化
        base.Start();

        GameObject _check_target = GameObject.FindGameObjectWithTag("check_target");
        _check_target.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer _sprite = _check_target.GetComponent<SpriteRenderer>();
        _sprite.color = m_Color;

    }

    protected override void Update()
    {
        // 基底クラスで更新をする
        base.Update();

        // The state is checked only until the question is cleared; this Update never sets
        // m_GameClear back to false.
        if (!m_GameClear)
        {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                m_GameClear = true;
            }
        }
    }

    /// <summary>
    /// クリア判定をここで記述
    /// publicで公開しているので、判定結果だけ受け取れます
    /// </summary>
    /// <returns>もし、クリアならばtrue</returns>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    /// <summary>
    /// クエスチョンリセット
    /// publicで公開しているので、好きなタイミングでリセットが出来ます
    /// </summary>
    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
    public void CheckStart()
    {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
    /// <summary>
    /// 引っ付いているイベントから処理を繋ぐ
    /// </summary>
    public void CheckEnd()
    {
        m_ClearCountAnime.SetBool(RESET_KEY, true);

    }
}
