/*
 * Sets zero gravity before the base start, tints the check target with the question colour, and
 * adds to the clear target the collision component resolved from its type name. The question is
 * cleared when GameClear is called, which also recolours the given object and raises its sorting
 * order.
 */
using UnityEngine;

public class Question219 : QuestionBase {
	const string COLLISION = "Question219_Collision";
	
    // Use this for initialization
	protected override void Start()
	{
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();
        
        var check_target = GameObject.FindGameObjectWithTag("check_target");
        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;

        var clear_target = GameObject.FindGameObjectWithTag("clear_target");
        clear_target.AddComponent(System.Type.GetType(COLLISION));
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
        var sr = _collider.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
