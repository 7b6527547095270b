using UnityEngine;

public class Question97 : QuestionBase {
    private const string COLLISION = "Question97_Collision";
    private bool m_ObjectHit;
    private Question97_Collision m_QuestionScript;

    public Question97() { }

    protected override void Start() {
        base.Start();
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    public void ObjectStatus(bool _isHit) {
        m_ObjectHit = _isHit;
        // A false argument clears INIT_KEY as well as setting RESET_KEY, while true only clears
        // RESET_KEY and leaves INIT_KEY as it was.
        if(!m_ObjectHit) {
            m_ClearCountAnime.SetBool(INIT_KEY, false);
            m_ClearCountAnime.SetBool(RESET_KEY, true);
        }
        else {
            m_ClearCountAnime.SetBool(RESET_KEY, false);
        }
    }
}
