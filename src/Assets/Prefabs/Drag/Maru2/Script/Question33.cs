/*
 * Attaches the Question33_Collision component to the check_target object and tints that object
 * with m_Color. GameClear, given a collided object, gives it the same tint and sorting order 3,
 * then latches m_GameClear, which CheckClear reports.
 */
using UnityEngine;
using System;

public class Question33 : QuestionBase
{
    private const string COLLISION = "Question33_Collision";
	
    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        GameObject checkTarget = GameObject.FindGameObjectWithTag("check_target");
        // The component type is found from the COLLISION string at runtime, so renaming that class
        // breaks this lookup without a compile error.
        checkTarget.AddComponent(Type.GetType(COLLISION));

        SpriteRenderer _renderer = checkTarget.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;
	}
	
	// Update is called once per frame
	protected override void Update () 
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
