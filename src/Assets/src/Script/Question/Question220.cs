/*
 * Sets gravity toward the bottom left and runs the base start. It then adds the collision
 * component to the check target, tints it, and switches every question_root body from kinematic to
 * dynamic so those bodies fall under the new gravity. GameClear marks the question cleared and
 * recolours the object it is given.
 */
using UnityEngine;

public class Question220 : QuestionBase {
	const string COLLISION = "Question220_Collision";
	
    // Use this for initialization
	protected override void Start()
	{
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.BOTTOM_LEFT);

        base.Start();

        var check_target = GameObject.FindGameObjectWithTag("check_target");
        check_target.AddComponent(System.Type.GetType(COLLISION));
        
        var sr = check_target.GetComponent<SpriteRenderer>();
        sr.color = m_Color;

        // Each tagged root must carry a Rigidbody2D, and turning off isKinematic lets physics move
        // it.
        var roots = GameObject.FindGameObjectsWithTag("question_root");
        for(int i = 0, l = roots.Length; i < l; i++)
        {
            var target = roots[i].GetComponent<Rigidbody2D>();
            target.isKinematic = false;
        }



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
