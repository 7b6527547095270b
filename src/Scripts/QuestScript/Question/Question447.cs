/*
 * Sets up a trigger-enter clear rule on a new judge manager, passing false and a count read from
 * the scene. Adding or removing check_target objects changes that count with no code edit.
 */
using UnityEngine;

public class Question447 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question447_Collision";

    protected override void Start() {

        base.Start();

        // チェック判定しているものと同じ数だけ触れたらクリアする
        int _checkedCount = GameObject.FindGameObjectsWithTag("check_target").Length;

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false, _checkedCount);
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
