/*
 * Adds a component of the type named by COLLISION to the check_target object and tints its sprite
 * with m_Color at start. GameClear tints a given object the same way, sets its sortingOrder to 3
 * and is the only code here that sets m_GameClear.
 */
using UnityEngine;

public class Question57 : QuestionBase
{
    private const string COLLISION = "Question57_Collision";
    
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject l_CheckTarget = GameObject.FindGameObjectWithTag("check_target");

        // Type.GetType resolves the type from the string at run time, so the class name must match
        // COLLISION exactly.
        l_CheckTarget.AddComponent(System.Type.GetType(COLLISION));

        SpriteRenderer l_renderer = l_CheckTarget.GetComponent<SpriteRenderer>();
        l_renderer.color = m_Color;


    }
    
	// Update is called once per frame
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
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
        renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
