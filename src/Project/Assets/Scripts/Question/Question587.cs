/*
 * Card-matching question: a card that hits the current clear_target card is accepted when it
 * shares its number or its pattern, and each accepted card becomes the new card to match. An
 * accepted card is frozen, its collider is turned off, and it is animated onto the element's
 * position with a random tilt. Once _counter reaches _clear (1), input is blocked until the last
 * animation ends, which restores input and marks the element clear. The reset delegate returns
 * every check_target card to physics, with its collider on, sorting order -1 and unit scale.
 */
using UnityEngine;

/// <summary>
/// 模範解答作成のための骨組み
/// </summary>
public class Question587 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question587_Collision";
	//===================================================

	public Question587() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

		QuestionJudgeManager _Manager = QuestionJudgeManager.Create();

		GameObject _go = GameObject.FindGameObjectWithTag("clear_target");
		TrumpCard _currentCard= _go.GetComponent<TrumpCard>();
		QuestionElement _element = QuestionElement.Create(_go,EventTarget.CollisionType.TRIGGER_ENTER,false);

		_Manager.SetTextColor(Color.black);

		// Existing collider events are removed so that only the hit action below decides whether a
		// card is accepted.
		_element.AllDeleteColliderEvents();

		bool _isClear = false;
		int _counter = 0;
		int _clear = 1;

		_element.AddOnHitAction(delegate (Collider2D pCollider) {
			GameObject _go_check = pCollider.gameObject;
			// Ignores hits from objects not tagged check_target and any hit after the clear has
			// been reached.
			if(!_go_check.tag.Equals("check_target") || _isClear)
				return;
			GameObject _go_check_parent = _go_check.GetRigidbody().gameObject;
			TrumpCard _check_carrd = _go_check_parent.GetComponent<TrumpCard>();
			// Index 0 is a number match and index 1 is a pattern match; the loop accepts the card
			// if either is true.
			bool[] _booleans = new bool[2]{
				_check_carrd.number == _currentCard.number,
				_check_carrd.pattern == _currentCard.pattern
			};

			bool _isOK = false;
			for (int i = 0 ,max = _booleans.Length; i < max; i++) {
				if(_booleans[i]){
					_isOK = _booleans[i];
					break;
				}
			}
			if(_isOK){
				_counter++;
				_isClear = _counter == _clear;
				_currentCard = _check_carrd;
				// Each accepted card lands one layer higher: with _counter at 1 the order is -15 +
				// 2 = -13.
				_go_check.GetComponent<SpriteRenderer>().sortingOrder	= (-1-14)+(_counter+1);
				_go_check.GetComponent<Collider2D> ().enabled = false;
				Rigidbody2D _check_rigidbody = _go_check_parent.GetComponent<Rigidbody2D>();
				AnimationNode _check_node = _go_check_parent.GetComponent<AnimationNode>();
				if(_check_node == null){
					_check_node = _go_check_parent.AddComponent<AnimationNode>();
				}

				_check_rigidbody.isKinematic = true;

				_check_node.AnimatePosition(_element.gameObject.transform.position,0.2f);
				_check_node.AnimateScale(new Vector2(2.21f, 2.21f),0.2f);
				// Random.Range with int arguments returns -7 to 6, so the tilt is a whole value in
				// that range.
				_check_node.AnimateRotation(new Vector3(0f,0f, Random.Range(-7,7)),0.2f,()=> {
					if(_isClear){
						SetIsReceiveInput(true);
						_element.IsClear = true;
					}
				});

				if(_isClear){
					SetIsReceiveInput(false);
				}
			}
		});
			
		_Manager.AddElement(_element);

		RegisterResetDelegate(()=>{
			GameObject[] _field_target = GameObject.FindGameObjectsWithTag("check_target");
			foreach(GameObject i in _field_target){
				Rigidbody2D _rigidbody2D = i.GetRigidbody();
				_rigidbody2D.isKinematic = false;
				i.GetComponent<Collider2D>().enabled = true;
				i.GetComponent<SpriteRenderer>().sortingOrder = -1;
				_rigidbody2D.gameObject.transform.localScale = Vector2.one;
				AnimationNode _animationNode = _rigidbody2D.gameObject.GetComponent<AnimationNode>();
				if(_animationNode != null){
					_animationNode.ClearAnimation();
				}
				_counter = 0;
			}
		});

	}
	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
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
