/*
 * Releases every quest_item object to physics when a check_target object enters the clear_target
 * trigger, by turning off kinematic on each. The reset delegate makes them kinematic again. Both
 * look the objects up by tag when they run, so they act on whatever quest_item objects exist at
 * that moment.
 */
using UnityEngine;

/// <summary>
/// Question627 : ステじりとり
/// 落下してきたブロックを掴み、まだ使用していないブロックにめり込ませる
/// </summary>
public class Question627 : QuestionBase
{
    private const string COLLISION = "Question627_Collision";

    public Question627() : base(){}

    protected override void Start()
    {
        base.Start();

		GameObject _clear = GameObject.FindGameObjectWithTag( "clear_target" );

		EventTarget _trigger = _clear.AddComponent<EventTarget>();
		_trigger.AddOnHitAction(delegate(Collider2D pCollider)
		{
			// Other tags entering the trigger are ignored.
			if ( !pCollider.gameObject.tag.Equals( "check_target" ) ) return;

			GameObject[] _parts = GameObject.FindGameObjectsWithTag( "quest_item" );

			foreach(GameObject _part in _parts)
			{
				ExtendUtil.GetRigidbody(_part).isKinematic = false;
			}
		});

        RegisterResetDelegate(delegate {

			GameObject[] _parts = GameObject.FindGameObjectsWithTag( "quest_item" );
			foreach(GameObject _part in _parts)
			{
				ExtendUtil.GetRigidbody(_part).isKinematic = true;
			}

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
