using UnityEngine;

public class Question96 : QuestionBase {
    private const string COLLISION = "Question96_Collision";
    private Question96_Collision[] m_QuestionScripts;
    private bool m_ClearAnimation;

    public Question96() { }

    protected override void Start () {
        base.Start();

        GameObject[] answerHitObject = GameObject.FindGameObjectsWithTag("check_target");
        int length = answerHitObject.Length;

        m_QuestionScripts = new Question96_Collision[length];
        for(int i = 0; i < length; i++) {
            GameObject collider = answerHitObject[i];
            m_QuestionScripts[i] = (Question96_Collision)collider.AddComponent(System.Type.GetType(COLLISION));
        }
        m_TextPos = new Vector3(0.6f, 0, -2);
    }

    protected override void Update () {
        base.Update();

        if (!m_GameClear) {
            // While the count is not yet released, a single staying object sets the reset flags
            // and returns. The release below therefore happens only on a frame where no object
            // reports contact.
            if(!m_ClearAnimation){
                for (int i = 0, length = m_QuestionScripts.Length; i < length; i++) {
                    if (m_QuestionScripts[i].Stay) {
                        m_ClearCountAnime.SetBool(INIT_KEY, false);
                        m_ClearCountAnime.SetBool(RESET_KEY, true);
                        return;
                    }
                }
                // 完全に戻ってないと、次に進まない
                m_ClearCountAnime.SetBool(RESET_KEY, false);
                m_ClearAnimation = true;
            }
            else {
                // 完全に戻ってないと、次に進まない
                for (int i = 0, length = m_QuestionScripts.Length; i < length; i++) {
                    // Contact after release turns m_ClearAnimation back off, so a later
                    // contact-free frame must release the count again before the end state can set
                    // the clear flag.
                    if (m_QuestionScripts[i].Stay) {
                        m_ClearAnimation = false;
                        m_ClearCountAnime.SetBool(INIT_KEY, false);
                        m_ClearCountAnime.SetBool(RESET_KEY, true);
                        return;
                    }
                }
                if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
                    m_GameClear = true;
                }
            }
        }
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
        for(int i = 0, length = m_QuestionScripts.Length; i < length; i++) {
            m_QuestionScripts[i].Reset();
        }
        m_ClearAnimation = false;
    }
}
