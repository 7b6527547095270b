/*
 * Attaches the component named by COLLISION to the check_target object and tints it. GameClear
 * takes the object that was hit, tints its sprite, lifts its sorting order to 3, and marks the
 * question cleared.
 */
using UnityEngine;

public class Question66 : QuestionBase {
	private const string COLLISION = "Question66_Collision";

	public Question66() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
        GameObject _trigger = GameObject.FindGameObjectWithTag("check_target");
        _trigger.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer _sprite = _trigger.GetComponent<SpriteRenderer>();
        _sprite.color = m_Color;
    }
	
	// Update is called once per frame
	protected override void Update () {
		base.Update();
		
	}
	
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

    public void GameClear(GameObject _collider) {
        SpriteRenderer _collierSprite = _collider.GetComponent<SpriteRenderer>();
        _collierSprite.color = m_Color;
        _collierSprite.sortingOrder = 3;

        // CheckClear returns this flag directly, and nothing in this class sets it back to false.
        m_GameClear = true;
    }

}
