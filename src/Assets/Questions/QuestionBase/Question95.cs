using UnityEngine;

public class Question95 : QuestionBase {
    private const string COLLISION = "Question95_Collision";
    private Question95_Collision m_QuestionScript;

    public Question95() { }

    protected override void Start() {
        base.Start();

        GameObject[] answerHitObject = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < answerHitObject.Length; i++) {
            // The null check is true only on the first pass, so components added to later objects
            // are not stored.
            if (m_QuestionScript == null) {
                m_QuestionScript = (Question95_Collision)answerHitObject[i].AddComponent(System.Type.GetType(COLLISION));
            }
            else {
                answerHitObject[i].AddComponent(System.Type.GetType(COLLISION));
            }
        }
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
        m_QuestionScript.Reset();
    }
}
