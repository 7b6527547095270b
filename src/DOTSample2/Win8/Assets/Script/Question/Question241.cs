/*
 * Sets up a question cleared by one contact: Start attaches the collision component to both the
 * collision and clear-target objects, and GameClear sets the flag that CheckClear returns.
 */
using UnityEngine;
using System;

public class Question241 : QuestionBase
{

    private const string COLLISION = "Question241_Collision";

    protected override void Start()
    {
        base.Start();

        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        obj.AddComponent(Type.GetType(COLLISION));
        GameObject obj2 = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj2.AddComponent(Type.GetType(COLLISION));
        Debug.Log(obj.transform.parent.gameObject);
        // Makes the parent's Rigidbody2D dynamic so physics moves the collision object.
        obj.transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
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

    // 当たり判定があったときに呼ばれるメソッド
    public void GameClear(GameObject _collider)
    {
        m_GameClear = true;

    }
}
