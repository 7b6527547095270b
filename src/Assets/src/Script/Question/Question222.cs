/*
 * Adds the collision component, resolved from its type name, to the check target and tints that
 * target with the question colour. GameClear sets the clear flag, gives the given object's sprite
 * the same colour and sets its sorting order to 3.
 */
using UnityEngine;

public class Question222 : QuestionBase {
	const string COLLISION = "Question222_Collision";

	protected override void Start()
	{
        base.Start();


        var check_target = GameObject.FindGameObjectWithTag("check_target");
        check_target.AddComponent(System.Type.GetType(COLLISION));

        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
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
        var sr = _collider.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
