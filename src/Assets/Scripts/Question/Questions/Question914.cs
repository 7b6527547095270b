/*
 * Colors the check_target sprite and attaches a collision component to it. Clearing is driven by
 * the m_ClearCountAnime animator: once its first layer reaches the END_ANIME_NAME state, Update
 * sets m_GameClear. The public ColliderStay and ColliderExit methods drive the animator's INIT_KEY
 * and RESET_KEY flags.
 */
using UnityEngine;

public class Question914 : QuestionBase {
    private const string COLLISION = "Question914_Collision";

    public Question914() {
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();

        // 判定エリアのSpriteを取得して処理を加える
        GameObject check = GameObject.FindGameObjectWithTag("check_target");
        check.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer checkSprite = check.GetComponent<SpriteRenderer>();
        checkSprite.color = m_Color;
    }

    // Update is called once per frame
    protected override void Update() {
        base.Update();
        // クリア判定
        if (!m_GameClear) {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }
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
    /// Clears INIT_KEY and sets RESET_KEY on the count animator while contact lasts.
    /// </summary>
    public void ColliderStay() {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
    /// <summary>
    /// Lowers RESET_KEY again when contact ends.
    /// </summary>
    public void ColliderExit() {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
