/*
 * Adds the component named by COLLISION to every object tagged check_target. GameClear paints the
 * given object's sprite m_Color, raises its sorting order to 3 and sets m_GameClear.
 */
using UnityEngine;
using System;

public class Question85 : QuestionBase {

    const string COLLISION = "Question85_Collision";
    protected override void Start () {
        base.Start();

        GameObject[] objs = GameObject.FindGameObjectsWithTag("check_target");
        for(int i = 0; i < objs.Length; i++)
        {
            // The class is resolved from the COLLISION string on each pass. When no objects carry
            // the tag, the loop adds nothing.
            objs[i].AddComponent(Type.GetType(COLLISION));
        }
    }
	
	// Update is called once per frame
	protected override void Update () {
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
        SpriteRenderer sprite = _collider.GetComponent<SpriteRenderer>();
        sprite.color = m_Color;
        sprite.sortingOrder = 3;

        m_GameClear = true;
    }
}
