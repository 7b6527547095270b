/*
 * Sets up a question cleared by one contact: the same collision component goes on the collision
 * object and the clear target, and GameClear only sets the flag CheckClear returns.
 */
using UnityEngine;
using System;

public class Question245 : QuestionBase
{

    private const string COLLISION = "Question245_Collision";

    protected override void Start()
    {
        base.Start();

        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        // Type.GetType looks the component class up by its name at run time.
        obj.AddComponent(Type.GetType(COLLISION));
        GameObject obj2 = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj2.AddComponent(Type.GetType(COLLISION));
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
