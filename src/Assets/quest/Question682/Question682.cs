/*
 * Registers no judge elements. It only adds a reset delegate that restarts the Particles object
 * and returns each quest_item object to its starting look and physics.
 */
using UnityEngine;
using System;

public class Question682 : QuestionBase {

	const string COLLISION = "Question682_Collision";

    private static Action _resetAction;

    protected override void Start()
	{
		base.Start ();
        RegisterResetDelegate(() =>
        {
            var _particles = GameObject.Find("Particles");
            _particles.SetActive(false);
            _particles.SetActive(true);

            // Each quest_item needs a parent holding at least one SpriteRenderer, since element
            // [0] is read. That sprite is tinted white again and its animation cleared, the item's
            // collider is re-enabled, and items named exactly "collider" become kinematic again.
            var _objs = GameObject.FindGameObjectsWithTag("quest_item");
            foreach (var _obj in _objs)
            {
                var _spriteObject = _obj.transform.parent.gameObject.GetComponentList<SpriteRenderer>()[0].gameObject;
                _spriteObject.GetComponent<SpriteRenderer>().color = Color.white;
                _spriteObject.GetComponent<AnimationNode>().ClearAnimation();
                _obj.GetComponent<Collider2D>().enabled = true;
                if( _obj.name.Equals("collider") )
                {
                    _obj.GetRigidbody().isKinematic = true;
                }
            }
        });
	}

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
    }
}
