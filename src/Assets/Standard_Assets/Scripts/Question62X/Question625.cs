/*
 * Turns on bounce mode for drawn physics, then judges two kinds of object. Each check_target block
 * counts contacts with Untagged objects through its second collision callback: the first contact
 * tints it, and the second hides it, disables its collider and marks it clear. The clear_target
 * object starts clear and loses that state, disappearing, on its first such contact, so it must be
 * avoided. Reset delegates restore counts, colors and visibility.
 */
using UnityEngine;

/// <summary>
/// Question625 : 跳ね返る
/// 落下してくるブロックを、2回跳ね返して接触させる
/// </summary>
public class Question625 : QuestionBase
{
    private const string COLLISION = "Question625_Collision";

    public Question625() : base(){}

    protected override void Start()
    {
        base.Start();

    	SingletonScript<PhysicsDrawManagerScript>.Instance.BouncinessMode = true;

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        _manager.SetTextPosition(new Vector2(0.0f, 0.31f));

		GameObject[] _blocks = GameObject.FindGameObjectsWithTag( "check_target" );

		foreach( GameObject _block1 in _blocks )
		{
			// Declared inside the loop, so each block keeps its own contact count.
			int _count = 0;
			GameObject _block = _block1;

            QuestionElement _element = QuestionElement.Create(_block);

            // Built-in collider events are removed so only the callbacks below change this
            // element's state.
            _element.AllDeleteColliderEvents();
            _element.AddOnHitAction(delegate (Collision2D pCollision)
            {
            },
            delegate (Collision2D pCollision)
            {
                // Contacts with any tagged object, including other blocks, are not counted.
                if(!pCollision.collider.gameObject.tag.Equals("Untagged")) return;

                Debug.Log(_count);
                _count++;
                // Counts beyond two match neither branch and change nothing; the second contact's
                // disabled collider also stops further contacts.
                if(_count == 1)
                {
                    ExtendUtil.SetColor(_block, m_Color);
                }
                else if(_count == 2)
                {
                    _block.GetComponent<SpriteRenderer>().enabled = false;
                    _block.GetComponent<Collider2D>().enabled = false;
                    _element.IsClear = true;
                }
			});

            _manager.AddElement(_element);

            RegisterResetDelegate(delegate {

                _count = 0;
                _block.GetComponent<SpriteRenderer>().enabled = true;
                _block.GetComponent<Collider2D>().enabled = true;
                ExtendUtil.SetColor(_block, Color.white);

            });

		}

		GameObject _disableObject = GameObject.FindGameObjectWithTag( "clear_target" );

        QuestionElement _disableElement = QuestionElement.Create(_disableObject);
        _disableElement.AllDeleteColliderEvents();
		// Starting as clear means the puzzle is satisfied for this object unless an Untagged
		// contact happens.
		_disableElement.SetDafaultClearState(true);
        _disableElement.AddOnHitAction(delegate (Collision2D pCollision)
        {
        },
        delegate (Collision2D pCollision)
        {
            if(!pCollision.collider.gameObject.tag.Equals("Untagged")) return;
			_disableElement.IsClear = false;
            _disableElement.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            _disableElement.gameObject.GetComponent<Collider2D>().enabled = false;
        });

        _manager.AddElement(_disableElement);

        RegisterResetDelegate(delegate {

            _disableElement.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            _disableElement.gameObject.GetComponent<Collider2D>().enabled = true;

        });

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
}
