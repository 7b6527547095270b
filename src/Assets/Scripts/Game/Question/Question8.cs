/*
 * Attaches a Question8_Collision to the clear_target. GameClear then recolours the given object's
 * sprite with m_Color, raises its sortingOrder to 3 and marks the question cleared.
 */
using System;
using UnityEngine;

public class Question8 : QuestionBase {
    private const string COLLISION = "Question8_Collision";

    protected override void Start() {
        base.Start();
        GameObject target = GameObject.FindGameObjectWithTag("clear_target");
        target.AddComponent(System.Type.GetType(COLLISION));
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
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
        // Order 3 draws the sprite above renderers with a lower order in the same sorting layer.
        renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
