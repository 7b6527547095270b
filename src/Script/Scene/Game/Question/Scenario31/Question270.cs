/*
 * Registers every quest_item shape with one QuestionJudgeManager as a collision-enter element and
 * the check_target object as a collision-exit element. Each shape is tinted yellow. Its clear
 * action hides the sprite and disables the collider, and its reset action turns both back on. Both
 * kinds of element compare tags against Untagged.
 */
using UnityEngine;

public class Question270 : QuestionBase {

    const string COLLISION = "Question270_Collision";

    public Question270() {

    }

    protected override void Start() {
        base.Start();

        QuestionJudgeManager judge_manager = QuestionJudgeManager.Create();

        // This has to run before the check_target element is set up below, because that code reads
        // a StandStillObject from the same object.
        StandStillObject.InitAll("check_target");

        GameObject[] shapes = GameObject.FindGameObjectsWithTag("quest_item");
        GameObject clear = GameObject.FindGameObjectWithTag("check_target");

        // With no quest_item objects the loop adds nothing, and only the check_target element gets
        // registered.
        for(int i = 0; i < shapes.Length; ++i) {

            // element is declared inside the loop body, so each closure below captures its own
            // shape and not the last one in the array.
            QuestionElement element = shapes[i].AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
            element.isDelayCollisionEnter = true;
            element.SetCompareAttribute(QuestionElement.CompareType.TAG, "quest_item", "Untagged");
            element.gameObject.SetColor(Color.yellow);
            element.AddOnClearAction((GameObject pObject) => {
                // Disabling the SpriteRenderer and the Collider2D together takes the shape out of
                // view and out of physics contacts. The reset action restores both.
                element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                element.gameObject.GetComponent<Collider2D>().enabled = false;
                Debug.Log(element.gameObject.GetComponent<QuestionElement>());
            });
            element.AddOnResetAction((int pValue) => {
                element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                element.gameObject.GetComponent<Collider2D>().enabled = true;
            });

            judge_manager.AddElement(element);
        }

        // Check
        QuestionElement clear_element = clear.AddComponent<QuestionElement>();
        clear_element.Init(EventTarget.CollisionType.COLLISION_EXIT, false);
        clear_element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "Untagged");
        // Passes true to SetDafaultClearState, which the shape elements above do not receive.
        clear_element.SetDafaultClearState(true);
        // GetComponent returns null if this object has no StandStillObject, and the moveColor
        // assignment would then throw.
        clear_element.GetComponent<StandStillObject>().moveColor = Color.red;
        judge_manager.AddElement(clear_element);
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
