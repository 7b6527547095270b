/*
 * Colours the object tagged check_target with m_Color at start and attaches Question93_Collision
 * to it. That component reports a hit through GameClear, which recolours the touching sprite,
 * raises its sorting order and sets the clear flag that CheckClear returns.
 */
using UnityEngine;

public class Question93 : QuestionBase {
    private const string COLLISION = "Question93_Collision";

    public Question93() { }

    protected override void Start() {
        base.Start();

        GameObject answerHitObject = GameObject.FindGameObjectWithTag("check_target");
        // The component type is looked up from its name string at runtime, so COLLISION must match
        // the collision class name exactly.
        answerHitObject.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer renderer = answerHitObject.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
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

    //以下はQuestion_Collisionから呼ばれる関数

    /*
     * GameClear(GameObject _collider)
     * ゲームクリアの演出と状態更新を行う
     * 引数
     * GameObject _collider : Question93_Collisionで当たっているオブジェクトを格納したもの
     */
    public void GameClear(GameObject _collider) {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
        renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
