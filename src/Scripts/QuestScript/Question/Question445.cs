/*
 * Turns on bounciness mode in the physics draw manager. Each check_target object gets an element
 * that clears when a collision with it ends. On clear, that object's sprite and collider are
 * switched off so it vanishes, and a reset delegate registered for each object turns both back on.
 */
using UnityEngine;

public class Question445 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question445_Collision";

    protected override void Start() {

        base.Start();

        SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode = true;

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        foreach(GameObject _go in GameObject.FindGameObjectsWithTag("check_target")) {

            // 離れたら消す
            QuestionElement _element = QuestionElement.Create(_go, EventTarget.CollisionType.COLLISION_EXIT, false);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "Untagged");
            // The lambda captures this pass's _element; since C# 5, foreach gives each pass its
            // own variable, so each callback hides only its own object.
            _element.AddOnClearAction((GameObject pObject) => {
                _element.gameObject.GetComponent<SpriteRenderer>().enabled = false;
                _element.gameObject.GetComponent<Collider2D>().enabled = false;
            });

            // One delegate is registered per object, so a reset restores every object hidden
            // during the attempt.
            RegisterResetDelegate(() => {
                _element.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                _element.gameObject.GetComponent<Collider2D>().enabled = true;
            });

            _manager.AddElement(_element);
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
