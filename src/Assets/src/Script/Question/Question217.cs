/*
 * Clears the question when GameClear is called with an object, which recolours that object's
 * sprite with the question colour and sets its sorting order to 3.
 */
using UnityEngine;

public class Question217 : Question161 {
	const string COLLISION = "Question217_Collision";
	
	protected override void Start()
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
	}

	public override bool CheckClear()
	{ 
		return m_GameClear;
	}

    public void GameClear(GameObject _collider)
    {
        var sr = _collider.GetComponent<SpriteRenderer>();
        sr.color = m_Color;
        sr.sortingOrder = 3;
        m_GameClear = true;
    }
}
