/*
 * Clears when the check_target object's trigger meets an object tagged field_bottom, then plays a
 * clear sequence before finishing. The manager's game-clear callback holds back the normal clear,
 * blocks input and erases drawn objects. It then chains three animations: the body moves, spins
 * and grows over 0.6 seconds, the clear-time object fades to white over 0.3 seconds, and the body
 * fades to transparent over 0.3 seconds. Only the last callback restores input and calls
 * GameClear.
 */
using UnityEngine;

/// <summary>
/// 模範解答作成のための骨組み
/// </summary>
public class Question583 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question583_Collision";
	//===================================================

	public Question583() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        GameObject _go = GameObject.FindWithTag("check_target");

		QuestionElement _element = QuestionElement.Create(_go, EventTarget.CollisionType.TRIGGER_ENTER, true, 1);
		
		_element.SetCompareAttribute(QuestionElement.CompareType.TAG, _go.tag, "field_bottom");

		_manager.AddElement(_element);
		_manager.SetClearCount(true);

		_manager.RegisterOnGameClearDelegate(()=> {
			_manager.PreventGameClear();
			SetIsReceiveInput(false);
			SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();

			Rigidbody2D _rigidbody = _element.gameObject.GetRigidbody();
			GameObject _frederica= _rigidbody.gameObject;
			// The clear-time display is the child named 01_clearTime under the quest_main object,
			// and it is shown only at this point.
			GameObject _quest_main = GameObject.FindGameObjectWithTag("quest_main");
			GameObject _clearTime = _quest_main.transform.FindChild("01_clearTime").gameObject;
			_clearTime.SetActive(true);

			_rigidbody.isKinematic = true;
			// The first PolygonCollider2D is switched off so the animated body stops touching
			// anything during the sequence.
			_frederica.GetComponentList< PolygonCollider2D>()[0].enabled =false;
			AnimationNode _anim0 = _frederica.GetComponent<AnimationNode>();
			AnimationNode _anim1 = _clearTime.GetComponent<AnimationNode>();
			_anim0.AnimatePosition(new Vector2(0f, -5.24f),0.6f); 
			_anim0.AnimateRotation(new Vector3(0, 0, 360),0.6f);
			_anim0.AnimateScale(new Vector2(4.8f, 4.8f),0.6f,()=> {
				_anim1.AnimateColor(Color.white,0.3f,()=> {	
					_anim0.AnimateColor(new Color(1f, 1f, 1f, 0f),0.3f,()=> {
						SetIsReceiveInput(true);
						GameClear();

					});
				});
			});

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
