/*
 * Sets up a collision check against field_bottom and makes the Rigidbody2D on the parent of the
 * returned element's object non-kinematic. Every quest_item object then gets an
 * AnchoredJointLineRenderer, and its parent's Rigidbody2D is made non-kinematic too.
 */
using UnityEngine;

// 変化したら

public class Question295 : QuestionBase {

    const string COLLISION = "Question295_Collision";

    public Question295() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();
        // The returned element's object must have a parent that carries a Rigidbody2D, or the next
        // line throws.
        GameObject check_pin = judge_manager.SetCollisionToField("field_bottom").gameObject.transform.parent.gameObject;
        // Turning isKinematic off hands the body to the physics simulation, so forces and joints
        // can move it.
        check_pin.GetComponent<Rigidbody2D>().isKinematic = false;

        GameObject[] quest = GameObject.FindGameObjectsWithTag("quest_item");
        for(int i = 0; i < quest.Length; ++i) {
            quest[i].AddComponent<AnchoredJointLineRenderer>();

            quest[i].transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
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
    }
}
