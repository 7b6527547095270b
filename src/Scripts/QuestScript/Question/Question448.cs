/*
 * Registers each check_target object as its own trigger-enter judge element on one manager, after
 * calling SetClearCount(true). Every element compares the tags check_target and field_bottom.
 * Elements not named to-icollider also get a rotation limit of 0 to 10.
 */
using UnityEngine;

public class Question448 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question448_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        GameObject[] _targets = GameObject.FindGameObjectsWithTag("check_target");

        for (int i = 0; i < _targets.Length; ++i) {

            // Each object gets a fresh element, so with no check_target objects found, the manager
            // receives no elements.
            QuestionElement _element = _targets[i].AddComponent<QuestionElement>();
            _element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);

            // to-icolliderの名前だった場合は抑制判定をしない
            if (!_targets[i].name.Equals("to-icollider")) {
                _element.SetClearRotationLimit(0.0f, 10.0f);
            }

            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");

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
