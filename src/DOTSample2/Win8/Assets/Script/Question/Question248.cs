/*
 * Sets up a question cleared by one contact: the collision component is attached to the clear
 * target and to the objects named joint0 and joint1, and GameClear sets the flag CheckClear
 * returns.
 */
using UnityEngine;
using System;

public class Question248 : QuestionBase
{
    private const string COLLISION = "Question248_Collision";

    protected override void Start()
    {
        base.Start();

        GameObject obj = GameObject.FindGameObjectWithTag(TAG_CLEAR_TARGET);
        obj.AddComponent(Type.GetType(COLLISION));

        // GameObject.Find matches by name, not by tag.
        obj = GameObject.Find("joint0");
        obj.AddComponent(Type.GetType(COLLISION));
        obj = GameObject.Find("joint1");
        obj.AddComponent(Type.GetType(COLLISION));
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
