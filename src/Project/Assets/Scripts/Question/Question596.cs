/*
 * Pairs cards by collision: the first child of each question_root becomes an element, and a hit
 * clears when the colliding object's name equals the element's parent root's name. On a match both
 * cards are marked clear and hidden, both lose their polygon colliders, and both roots become
 * kinematic. m_timer counts seconds in Update, and hits are ignored for the first 2 seconds; the
 * reset delegate sets it back to 0 and restores every root and card.
 */
using UnityEngine;

public class Question596 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question596_Collision";
	//===================================================
private float m_timer;
	public Question596() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _manager = QuestionJudgeManager.Create();
		GameObject[] _allQuestion_root = GameObject.FindGameObjectsWithTag ("question_root");	
		for (int i = 0,max = _allQuestion_root.Length; i < max; i++) {
			GameObject _card = _allQuestion_root [i].transform.GetChild (0).gameObject;
			QuestionElement _element = QuestionElement.Create (_card,EventTarget.CollisionType.COLLISION_ENTER,false);
			_element.AddOnHitAction(new System.Action<Collision2D>((Collision2D pCollision)=>{
				// For example, with m_timer at 1.5 the hit is dropped; from 2.0 on it is judged.
				if(m_timer < 2f)return;
				if(string.Equals(pCollision.gameObject.name,_element.transform.parent.gameObject.name)){
					GameObject _my_Card = _card;
					GameObject _my_Root = _my_Card.transform.parent.gameObject;

					GameObject _target_Card = pCollision.gameObject.transform.GetChild(0).gameObject;
					GameObject _target_Root = pCollision.gameObject;
					_element.IsClear = true;

					// The other card has its own QuestionElement because the loop gave one to the
					// first child of every root.
					_target_Card.GetComponent<QuestionElement>().IsClear = true;
					_my_Card.GetComponent<SpriteRenderer>().enabled = false;
					_target_Card.GetComponent<SpriteRenderer>().enabled = false;
					_my_Card.GetComponent<PolygonCollider2D>().enabled = false;
					_target_Card.GetComponent<PolygonCollider2D>().enabled = false;
					_my_Root.GetComponent<Rigidbody2D>().isKinematic = true;
					_target_Root.GetComponent<Rigidbody2D>().isKinematic = true;
				}
			}));
			_manager.AddElement(_element);
		}

		RegisterResetDelegate(()=>{
			m_timer = 0;
			for (int i = 0,max = _allQuestion_root.Length; i < max; i++) {
				GameObject _card = _allQuestion_root[i].transform.GetChild (0).gameObject;
				_allQuestion_root[i].GetComponent<Rigidbody2D>().isKinematic = false;
				_card.GetComponent<SpriteRenderer>().enabled = true;
				_card.GetComponent<PolygonCollider2D>().enabled = true;
			}
		});
		
    }

	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
		// Accumulates frame time, counting up from 0 after each reset.
		m_timer += Time.deltaTime;
	}

	/// <summary>
	/// クリア判定をここで記述
	/// </summary>
	/// <returns>もし、クリアならばtrue</returns>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// クエスチョンリセット
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
