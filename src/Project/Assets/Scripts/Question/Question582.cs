/*
 * Judges one trigger-enter hit from the manager's collision check but puts off the clear. On the
 * hit it freezes the touching body and blocks input. It then snaps the body onto the element's
 * position with a short animation and marks the element clear only once that animation ends.
 */
using UnityEngine;

public class Question582 : QuestionBase
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question582_Collision";
	//===================================================

	public Question582() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();
		QuestionJudgeManager _manager =  QuestionJudgeManager.Create();
		_manager.SetTextColor(Color.black);

		// エレメント生成
		QuestionElement _element = _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER,false);
		_element.AddOnClearAction((GameObject pObject) => {

			// ヒットしたTriggerを物理的な位置にもってくるための処理
			_element.PreventClearJudge();
			pObject.transform.parent.FindChild("03_card_outline").gameObject.SetActive(false);
			// 位置を物理判定に持ってくるので、入力受付を解除
			SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
			Rigidbody2D _rigidbody2D =pObject.GetRigidbody();
			AnimationNode _node =  _rigidbody2D.gameObject.AddComponent<AnimationNode>();
			// The body is made kinematic so physics does not fight the 0.2-second position and
			// rotation tweens.
			_rigidbody2D.isKinematic = true;
			_node.AnimatePosition(_element.gameObject.transform.position,0.2f);
			_node.AnimateRotation(new Vector3(0f,0f,3f),0.2f,()=> {
				SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
				_element.IsClear = true;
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
