/*
 * Makes a question with a pushable ball. Start attaches the component named by COLLISION to the
 * check_target object, tints its sprite and turns the parent's Rigidbody2D dynamic. GameClear,
 * called from that collision script, recolors the sprite, hides every question_root object and
 * sets the clear flag.
 */
using UnityEngine;

using System;
/// <summary>
/// ボールを押せるので、押して設問通り
/// 落としましょう。
/// </summary>
public class Question102 : QuestionBase {
    private const string COLLISION = "Question102_Collision";

    protected override void Start()
    {
        base.Start();

        GameObject collider = GameObject.FindGameObjectWithTag("check_target");
        // Type.GetType resolves the component class from its name string.
        collider.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer sprite = collider.GetComponent<SpriteRenderer>();
        sprite.color = m_Color;

        Rigidbody2D circle_rig = collider.transform.parent.gameObject.GetComponent<Rigidbody2D>();
        // Turning off isKinematic lets physics move the parent, so the ball can be pushed.
        circle_rig.isKinematic = false;
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    /// <summary>
    /// Question102_Collisionスクリプト側から使う関数
    /// </summary>
    /// <param name="_collider"></param>
    public void GameClear(GameObject _collider)
    {
        SpriteRenderer sprite = _collider.GetComponent<SpriteRenderer>();
        sprite.color = m_Color;
        // Sorting order 3 draws this sprite above sprites with a lower order once the
        // question_root objects are hidden.
        sprite.sortingOrder = 3;

        GameObject[] target = GameObject.FindGameObjectsWithTag("question_root");
        int length = target.Length;
        for (int i = 0; i < length; ++i)
        {
            target[i].SetActive(false);
        }
        m_GameClear = true;
    }
}
