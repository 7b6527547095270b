/*
 * Tints the check_target sprite m_Color at start and adds the component named by COLLISION to the
 * clear_target object. GameClear takes the colliding object, paints its sprite m_Color, raises its
 * sorting order and sets m_GameClear.
 */
using UnityEngine;
using System;

public class Question83 : QuestionBase {

    const string COLLISION = "Question83_Collision";
    protected override void Start () {
        base.Start();

        GameObject checkObject = GameObject.FindGameObjectWithTag("check_target");
        var sprite = checkObject.GetComponent<SpriteRenderer>();
        sprite.color = m_Color;

        GameObject clearTarget = GameObject.FindGameObjectWithTag("clear_target");
        clearTarget.AddComponent(Type.GetType(COLLISION));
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
        // Order 3 draws this sprite above sprites with a lower order in the same sorting layer.
        sprite.sortingOrder = 3;

        m_GameClear = true;
    }
}
