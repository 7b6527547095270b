/*
 * Attaches the component whose type is named by COLLISION to the object tagged check_target and
 * tints that object with m_Color. GameClear recolours the object it is given and sets the flag
 * that CheckClear returns.
 */
using UnityEngine;

public class Question53 : QuestionBase {

	private const string COLLISION = "Question53_Collision";

	public Question53( ) {

	}

	protected override void Start( ) {
        base.Start();

        GameObject _target = GameObject.FindGameObjectWithTag("check_target");
        // The type is resolved from its name at runtime, so a class with exactly this name must
        // exist.
        _target.AddComponent(System.Type.GetType(COLLISION)); 
        SpriteRenderer _renderer = _target.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;

	}

	protected override void Update( ) {
		base.Update ();
	}

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    /// <summary>
    /// The recoloured sprite is drawn at sorting order 3 before the clear flag is set.
    /// </summary>
    public void GameClear(GameObject _collider)
    {
        SpriteRenderer _renderer  = _collider.GetComponent<SpriteRenderer>();
        _renderer.color = m_Color;
        _renderer.sortingOrder = 3;

        m_GameClear = true;
    }
}
