using UnityEngine;

public class Question958 : QuestionBase {
    private const string COLLISION = "Question958_Collision";

    public Question958() { }

    protected override void Start () {
        base.Start();
        // An object tagged check_area must exist, or clearHitObject is null and GetComponent
        // throws.
        GameObject clearHitObject = GameObject.FindGameObjectWithTag("check_area");
        SpriteRenderer renderer = clearHitObject.GetComponent<SpriteRenderer>();

        GameObject answerHitObject = GameObject.FindGameObjectWithTag("check_target");
        answerHitObject.AddComponent(System.Type.GetType(COLLISION));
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
}
