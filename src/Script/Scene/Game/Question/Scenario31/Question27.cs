/*
 * Tints the check_target object's sprite with m_Color at start and attaches a component whose
 * class is named by COLLISION. GameClear gives the passed collider's sprite the same colour,
 * raises its sorting order to 3 and sets m_GameClear, which CheckClear returns.
 */
using System;
using UnityEngine;

public class Question27 : QuestionBase {

    const string COLLISION = "Question27_Collision";

    public Question27() {

    }

    protected override void Start() {
        base.Start();

        GameObject check_target = GameObject.FindGameObjectWithTag("check_target");
        check_target.AddComponent(Type.GetType(COLLISION));
        SpriteRenderer clear_target_sr = check_target.GetComponent<SpriteRenderer>();
        clear_target_sr.color = m_Color;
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

    public void GameClear(GameObject _collider) {

        // _collider must have a SpriteRenderer; otherwise GetComponent returns null and the colour
        // assignment throws.
        SpriteRenderer check_target_sr = _collider.GetComponent<SpriteRenderer>();
        check_target_sr.color = m_Color;
        check_target_sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
