/*
 * Attaches the component named by COLLISION to the check_target object and tints it with m_Color.
 * Start then makes every question_root body dynamic. GameClear recolors the object passed to it,
 * raises its sorting order and sets m_GameClear, which CheckClear returns.
 */
using UnityEngine;

public class Question7 : QuestionBase 
{
    private const string COLLISION = "Question7_Collision";
  
	// Use this for initialization
	protected override void Start ()
    {
        base.Start();
        GameObject item = GameObject.FindGameObjectWithTag("check_target");
        item.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer sp = item.GetComponent<SpriteRenderer>();
        sp.color = m_Color;

        GameObject[] root = GameObject.FindGameObjectsWithTag("question_root");

		int count = root.Length;
		for(int i=0;i<count;i++)
		{
			Rigidbody2D r2d = root[i].GetComponent<Rigidbody2D>();
			// Turning off isKinematic hands these bodies to the physics engine, so they only start
			// moving once Start has run.
			r2d.isKinematic = false;
		}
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
        SpriteRenderer sp = _collider.GetComponent<SpriteRenderer>();
        sp.color = m_Color;
        // A sorting order of 3 draws this sprite above sprites on lower orders in the same sorting
        // layer.
        sp.sortingOrder = 3;
		m_GameClear = true;
    }
}
