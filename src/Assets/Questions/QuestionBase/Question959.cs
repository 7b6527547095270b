/*
 * Marks the question cleared once the clear-count animator reaches its end state. Start attaches a
 * collision component, looked up by name, to the "check_target" object; the contact callbacks flip
 * the animator's INIT_KEY and RESET_KEY flags, and Update polls the animator each frame.
 */
using UnityEngine;

public class Question959 : QuestionBase {
    private const string COLLISION = "Question959_Collision";

    public Question959() { }

    protected override void Start () {
        base.Start();

        GameObject answerHitObject = GameObject.FindGameObjectWithTag("check_target");
        answerHitObject.AddComponent(System.Type.GetType(COLLISION));
    }

    protected override void Update () {
        base.Update();

        // 時間で判定するので、ここで行う
        if (!m_GameClear) {
            // Only layer 0 is checked; the flag latches true and this poll stops running.
            if (!m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) { }
            else {
                m_GameClear = true;
            }
        }
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    //以下はQuestion_Collisionから呼ばれる関数

    /*
     * ColliderStay()
     * コライダーが当たっている状態
     */
    public void ColliderStay() {
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        // INIT_KEY is cleared before RESET_KEY is raised, on every call during contact.
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

    public void ColliderExit() {
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }
}
