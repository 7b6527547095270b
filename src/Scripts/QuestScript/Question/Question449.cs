/*
 * Gives the quest_item object an element that reacts to its first collision with a check_target
 * object. It breaks the jelly sprite, calls Explose on this object's exploder and turns off the
 * check_area collider. Clearing goes through the judge manager's field_right collision setting.
 */
using UnityEngine;

public class Question449 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question449_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        // Captured by both lambdas: the hit handler sets it so the break runs only once, and the
        // reset delegate clears it so the break can happen again.
        bool _isBreak = false;
        _manager.SetCollisionToField("field_right");

        // Read from this object, so the question object must carry a JellyFaceExploser for the hit
        // handler and reset to use.
        JellyFaceExploser _exploser = gameObject.GetComponent<JellyFaceExploser>();
        GameObject _mafia = GameObject.FindGameObjectWithTag("quest_item");
        GameObject _disableArea = GameObject.FindGameObjectWithTag("check_area");

        QuestionElement _mafiaElement = _mafia.AddComponent<QuestionElement>();
        _mafiaElement.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
        _mafiaElement.AllDeleteColliderEvents();
        _mafiaElement.AddOnHitAction(pCollision => {
            // チェック判定しているオブジェクトに当たったら破裂を開始する
            if (pCollision.collider.gameObject.tag.Equals("check_target") && !_isBreak) {
                _isBreak = true;
                _mafiaElement.GetComponent<JellySpriteExtension>().BreakJelly();
                _exploser.Explose();
                // Turning off the check_area collider after the break lets objects pass through
                // that area until a reset turns it back on.
                _disableArea.GetComponent<Collider2D>().enabled = false;
            }
        });

        RegisterResetDelegate(()=> {
            _isBreak = false;
            _exploser.Reset();
            _disableArea.GetComponent<Collider2D>().enabled = true;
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
