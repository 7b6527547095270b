/*
 * Tints every check_target object with m_Color and attaches the component named by COLLISION to
 * the clear_target object, keeping a typed reference to it. ResetQuestion runs the base reset and
 * then clears that component's hit info. Start must therefore run before any reset.
 */
using UnityEngine;

public class Question70 : QuestionBase
{
    private const string COLLISION = "Question70_Collision";

	private Question70_Collision m_CollisionScript;

	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
		
        GameObject[] items = GameObject.FindGameObjectsWithTag("check_target");

        int count = items.Length;
		for (var i = 0; i < count; i++)
        {
            var item = items[i];
            SpriteRenderer sp = item.GetComponent<SpriteRenderer>(); 
            sp.color = m_Color;
        }
		GameObject clearTarget = GameObject.FindGameObjectWithTag("clear_target");
		// The cast throws if the type resolved from COLLISION is not Question70_Collision.
		m_CollisionScript = (Question70_Collision)clearTarget.AddComponent(System.Type.GetType(COLLISION));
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

        m_CollisionScript.ClearHitInfo();
    }
}
