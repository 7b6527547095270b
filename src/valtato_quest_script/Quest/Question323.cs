/*
 * Draws a joint line on the check target. On the first trigger entry, it pulls the entering object
 * onto the element's position before the element counts as cleared.
 */
using UnityEngine;

public class Question323 : QuestionBase {

	private const string COLLISION = "Question323_Collision";

	public Question323() : base() { }

	protected override void Start() {
		base.Start();

		GameObject _target = GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET);
		_target.AddComponent<AnchoredJointLineRenderer>();

		QuestionElement _questionElement = QuestionJudgeManager.Create().SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);

		_questionElement.AddOnClearAction((pObject) => {
			// Input is switched off and judging is stopped during the move. The object's collider
			// is disabled and its body made kinematic so physics no longer moves it. Only the
			// completion callback turns input back on and sets IsClear.
			SetIsReceiveInput(false);

			_questionElement.PreventClearJudge();

			pObject.GetComponent<Collider2D>().enabled = false;
			
			Rigidbody2D _rigid = pObject.GetRigidbody();
			_rigid.isKinematic = true;

			AnimationNode _node = _rigid.gameObject.AddComponent<AnimationNode>();
			_node.AnimatePosition(_questionElement.gameObject.transform.position, 0.3f, ()=> {
				
				SetIsReceiveInput(true);
				_questionElement.IsClear = true;
			});
		});
	}

	/**
	 * 更新
	 */
	protected override void Update() {
		base.Update();
	}

	/**
	 * クリアチェック
	 * ture : クリア
	 * false : 失敗
	 */
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	/**
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
