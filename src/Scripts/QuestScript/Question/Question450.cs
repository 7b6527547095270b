/*
 * Sets a trigger-exit clear check with a count of 4. Its exit callback freezes each check_target
 * object that leaves, makes it fully transparent and turns off its collider. The reset delegate
 * finds every check_target object and undoes all three changes.
 */
using UnityEngine;

public class Question450 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question450_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // 触れているオブジェクト数と同じ数離れたらクリアフラグを立てる
        QuestionElement _element = _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_EXIT, true, 4);

        // 離れたオブジェクトのリジッドボディを凍結する
        _element.AddOnHitAction(pCollider => {
        }, pCollider => {

            if (pCollider.gameObject.tag.Equals("check_target")) {
                ExtendUtil.GetRigidbody(pCollider.gameObject).isKinematic = true;
                ExtendUtil.SetColor(pCollider.gameObject, new Color(1.0f, 1.0f, 1.0f, 0.0f));
                // Turning off the collider that just left stops that object from raising more
                // trigger events during this attempt.
                pCollider.enabled = false;
            }
        });

        RegisterResetDelegate(() => {
            // The search runs at reset time; the objects are still found because only their
            // collider, colour and body change, not whether they are active.
            GameObject[] _targets = GameObject.FindGameObjectsWithTag("check_target");
            for (int i = 0; i < _targets.Length; ++i) {
                ExtendUtil.GetRigidbody(_targets[i]).isKinematic = false;
                ExtendUtil.SetColor(_targets[i], new Color(1.0f, 1.0f, 1.0f, 1.0f));
                _targets[i].GetComponent<Collider2D>().enabled = true;
            }
        });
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
