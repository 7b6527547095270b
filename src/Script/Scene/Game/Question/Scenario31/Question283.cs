/*
 * Runs StandStillObject.InitAll on check_target objects and gives each one a collision-enter
 * QuestionElement that compares its tag with field_bottom. All elements go into one
 * QuestionJudgeManager. A shape whose parent holds a SpringJoint2D also gets an
 * AnchoredJointLineRenderer. Clearing an element recolours its object with m_Color.
 */
using UnityEngine;

public class Question283 : QuestionBase {

    const string COLLISION = "Question283_Collision";

    public Question283() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        StandStillObject.InitAll("check_target");

        GameObject[] shapes = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < shapes.Length; ++i) {

            // Every check_target needs a parent transform; one at the scene root would make
            // transform.parent null and this line throw.
            if (shapes[i].transform.parent.gameObject.GetComponent<SpringJoint2D>() != null) {
                shapes[i].AddComponent<AnchoredJointLineRenderer>();
            }

            // element lives inside the loop body, so the clear action below recolours this shape
            // and no other.
            QuestionElement element = shapes[i].AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");
            element.AddOnClearAction((GameObject pObject) => {
                element.gameObject.SetColor(m_Color);
            });

            judge_manager.AddElement(element);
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
