/*
 * Attaches the component type named by COLLISION, resolved by name at runtime, to the clear_target
 * object. GameClear recolours a given object and sets the clear flag.
 */
using UnityEngine;


public class Question44 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************

    private const string COLLISION = "Question44_Collision";

    protected override void Start() {

        base.Start();

        GameObject _target = GameObject.FindGameObjectWithTag("clear_target");
        // Type.GetType returns null if no type with this exact name is found, so the collision
        // class must keep the name in COLLISION.
        _target.AddComponent(System.Type.GetType(COLLISION));

        Vector3 pos = m_TextPos;
        pos.y -= 0.5f;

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

    // 衝突判定
    public void GameClear(GameObject _collider) {

        // Tints the object with m_Color, raises its sortingOrder to 3 so it draws above
        // lower-order sprites, then sets the flag that CheckClear returns.
        SpriteRenderer _parts = _collider.GetComponent<SpriteRenderer>();
        _parts.color = m_Color;
        _parts.sortingOrder = 3;
        m_GameClear = true;
    }
}
