/*
 * Adds a collision component to every object tagged check_target and tints each with m_Color.
 * Update marks the question cleared once every component reports PutBall, and ResetQuestion resets
 * each one.
 */
using UnityEngine;

public class Question92 : QuestionBase {
    private const string COLLISION = "Question92_Collision";
    private Question92_Collision[] m_QuestionScripts;
    public Question92() {
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();

        // FindGameObjectsWithTag returns only active objects, so the array size is fixed by what
        // is active at start.
        GameObject[] check = GameObject.FindGameObjectsWithTag("check_target");
        int length = check.Length;
        m_QuestionScripts = new Question92_Collision[length];
        for (int i = 0; i < length; i++) {
            m_QuestionScripts[i] = (Question92_Collision)check[i].AddComponent( System.Type.GetType( COLLISION ) );
            SpriteRenderer checkSprite = check[i].GetComponent<SpriteRenderer>();
            checkSprite.color = m_Color;
        }
    }

    // Update is called once per frame
    protected override void Update() {
        base.Update();

        // Returns on the first component without a ball. With three targets where the second is
        // empty, the loop stops at index 1. With no targets at all, the loop never runs and the
        // question clears at once.
        for (int i = 0, length = m_QuestionScripts.Length; i < length; i++) {
            if(!m_QuestionScripts[i].PutBall){
                return;
            }
        }
        if (!m_GameClear) {
            m_GameClear = true;
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
        for (int i = 0, length = m_QuestionScripts.Length; i < length; i++) {
            m_QuestionScripts[i].Reset();
        }
    }
}
