/*
 * Turns off the collider on the field_bottom object while the question runs. It sets a
 * trigger-entry clear check with a count of 4 on the judge manager, and OnDisable turns the
 * collider back on.
 */
using UnityEngine;

public class Question443 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question443_Collision";
    /// <summary>
    /// Kept from Start so that OnDisable re-enables the same collider that was turned off.
    /// </summary>
    private Collider2D fieldBottom;

    protected override void Start() {

        base.Start();
        fieldBottom = GameObject.FindGameObjectWithTag("field_bottom").GetComponent<Collider2D>();
        fieldBottom.enabled = false;

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false, 4);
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

    private void OnDisable() {
        fieldBottom.enabled = true;
    }
}
