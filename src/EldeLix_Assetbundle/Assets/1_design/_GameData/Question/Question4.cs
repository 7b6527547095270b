/*
 * Attaches the collision component named by COLLISION to the clear_target and lowers the text
 * position by one unit. GameClear recolors the given object's sprite, draws it at sorting order 3
 * and sets m_GameClear, which CheckClear returns.
 */
using System;
using UnityEngine;
using TalneLinCore;
using UnityEngine.SceneManagement;

public class Question4 : QuestionBase
{
    const string COLLISION = "Question4_Collision";

    public Question4()
    {
    }

    protected override void Start()
    {
        base.Start();
        GameObject clear = GameObject.FindGameObjectWithTag("clear_target");
        clear.AddComponent(Type.GetType(COLLISION));
        m_TextPos.y -= 1.0f;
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

 
    public void GameClear(GameObject _collider)
    {
        SpriteRenderer _renderer = _collider.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;
        _renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
