/*
 * Attaches the COLLISION component, found by type name, to the check_target object and tints it
 * with m_Color. ColliderStay and ColliderExit set the flags on m_ClearCountAnime. Update sets the
 * clear flag once layer 0 of that animator reaches the END_ANIME_NAME state.
 */
using UnityEngine;


public class Question45 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question45_Collision";

    protected override void Start() {

        base.Start();

        GameObject _target = GameObject.FindGameObjectWithTag("check_target");
        _target.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer _parts = _target.GetComponent<SpriteRenderer>();
        _parts.color = m_Color;
    }

    protected override void Update() {

        base.Update();

        // 当たり判定離れた時の回転停止するアニメーションが終了したらクリア
        if(!m_GameClear) {
            // This is checked every frame until the question clears; once m_GameClear is true the
            // check is skipped and the flag stays set.
            if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                m_GameClear = true;
            }
        }
    }

    // 問題が終われるかどうかの検証が入る
    public override bool CheckClear() {

        return m_GameClear;
    }

    public override void ResetQuestion() {

        base.ResetQuestion();
    }

    // コライダーに何か触れたら回転するようにする
    public void ColliderStay() {
        // Both flags are set on every stay call, which keeps the animator out of its initial state
        // while something is touching.
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    // 何も触れていなかったら徐々に回転を止める
    public void ColliderExit() {
        // Only RESET_KEY is cleared here; INIT_KEY stays false, so the spin winds down instead of
        // jumping back to the start.
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
