/*
 * Check targets become StandStillObjects that use m_Color when moving. Each one gets a trigger
 * element that needs contact with the clear target, plus a joint line renderer when its
 * rigidbody's object has an AnchoredJoint2D. The check-area object works as a blocker. It starts
 * clear and turns not clear while any drawn collider (one whose parent is tagged "draw_root")
 * touches it, tinting the bottom field at the same time. A counter tracks how many drawn colliders
 * overlap it, and a reset delegate restores the counter, the flag and the colour.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question463 : QuestionBase
{
	/// <summary>
	/// ジグソーの四角が２個に増える
	/// </summary>
	private const string COLLISION = "Question463_Collision";

	public Question463() { }

	protected override void Start()
	{
		base.Start();

		StandStillObject[] contents = StandStillObject.InitAll(TagManager.CHECK_TARGET);
		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス

		for (int i = 0, size = contents.Length; i < size; i++)
		{
			contents[i].moveColor = m_Color;
		}

		GameObject clear = GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET);
		GameObject[] targets = GameObject.FindGameObjectsWithTag(TagManager.CHECK_TARGET);
		for (int i = 0, size = targets.Length; i < size; i++)
		{
			// The rigidbody's object may differ from targets[i]; the joint check and the line
			// renderer use that object.
			GameObject target = targets[i].GetRigidbody().gameObject;
			if (target.GetComponent<AnchoredJoint2D>() != null) {
				target.AddComponent<AnchoredJointLineRenderer>();
			}
			QuestionElement targetElement = QuestionElement.Create(targets[i], EventTarget.CollisionType.TRIGGER_ENTER, true);
			targetElement.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CHECK_TARGET, TagManager.CLEAR_TARGET);
			manager.AddElement(targetElement);
		}

		int _count = 0;	// カウンター方式じゃないと、台座を踏みながら逆に乗ったらクリア判定が入る
		GameObject bottom = GameObject.FindGameObjectWithTag(TagManager.CHECK_AREA);
		QuestionElement _bottomElement = QuestionElement.Create(bottom);
		_bottomElement.AllDeleteColliderEvents();
		_bottomElement.IsClear = true;
		_bottomElement.AddOnHitAction((Collider2D pCollider) => {
			// Assumes every collider that reaches this element has a parent transform.
			if (pCollider.gameObject.transform.parent.gameObject.tag.Equals("draw_root"))
			{
				_count++;
				_bottomElement.IsClear = false;
				GameObject.FindGameObjectWithTag(TagManager.FIELD_BOTTOM).SetColor(m_Color);
			}
		}, (Collider2D pCollider) => {
			if (pCollider.gameObject.transform.parent.gameObject.tag.Equals("draw_root"))
			{
				_count--;
				// Example: two drawn pieces touch, so the count is 2. One leaves and the count
				// becomes 1, which is still not clear. The second leaves and the count reaches 0,
				// so the element is clear again and the field turns white.
				if (_count == 0) {
					_bottomElement.IsClear = true;
					GameObject.FindGameObjectWithTag(TagManager.FIELD_BOTTOM).SetColor(Color.white);
				}
			}
		});
		// Starts a new attempt with no overlaps counted and the blocker clear.
		RegisterResetDelegate(() => {
			_count = 0;
			_bottomElement.IsClear = true;
			GameObject.FindGameObjectWithTag(TagManager.FIELD_BOTTOM).SetColor(Color.white);
		});
		manager.AddElement(_bottomElement);
		#endregion
	}

	protected override void Update()
	{
		base.Update();
	}

	// ゲームクリア判定
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	// リセットボタン押された時の初期化
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
