/*
 * Sets up a scene whose face sprite reacts to a check target. Every quest item gets a joint line
 * renderer with a maximum distance of 3.9. The clear target gets a tag-compared trigger element
 * that swaps the face while a check target touches it. Each check area gets an element whose
 * second handler puts the face back when a check target leaves. The original face sprite is
 * captured before any swap, so restoring index 0 undoes every change.
 */
using System;
using UtilBebug;
using UnityEngine;

// ゲーム開始と同時に処理
public class Question453 : QuestionBase
{
	/// <summary>
	/// 長方形、正方形、三角形の2つ
	/// </summary>
	private const string COLLISION = "Question453_Collision";

	public Question453() { }

	protected override void Start()
	{
		base.Start();

		#region 当たり判定系の処理
		QuestionJudgeManager manager = QuestionJudgeManager.Create();			// 当たり判定を管理するインスタンス
		manager.SetClearCount(true);											// クリア時、クリアアニメーションするかどうか

		foreach (var i in GameObject.FindGameObjectsWithTag(TagManager.QUEST_ITEM))
		{
			i.AddComponent<AnchoredJointLineRenderer>().MaxDistance = 3.9f;
		}

		GameObject check = GameObject.FindGameObjectWithTag(TagManager.CHECK_TARGET);
		GameObject clear = GameObject.FindGameObjectWithTag(TagManager.CLEAR_TARGET);
		GameObject[] checkAreas = GameObject.FindGameObjectsWithTag("check_area");

		SpriteRenderer _faceRenderer = GameObject.Find("parts_katsura_ryuji_normal").GetComponent<SpriteRenderer>();
		// Index order is 0 for the starting face, 1 for sprite_tuppari and 2 for sprite_bikkuri;
		// only indexes 0 and 1 are used below.
		Sprite[] _facePattern = new Sprite[]{
			_faceRenderer.sprite,
			GameObject.Find("sprite_tuppari").GetComponent<SpriteRenderer>().sprite,
			GameObject.Find("sprite_bikkuri").GetComponent<SpriteRenderer>().sprite
		};

		QuestionElement clearJudge = QuestionElement.Create(clear, EventTarget.CollisionType.TRIGGER_ENTER, true);
		clearJudge.SetCompareAttribute(QuestionElement.CompareType.TAG, TagManager.CLEAR_TARGET, TagManager.CHECK_TARGET);
		// The first handler switches to index 1 and the second restores index 0, both only for
		// colliders tagged as check targets.
		clearJudge.AddOnHitAction((Collider2D pCollider) => {
			if (pCollider.gameObject.tag.Equals(TagManager.CHECK_TARGET))
			{
				_faceRenderer.sprite = _facePattern[1];
			}
		}, (Collider2D pCollider) => {
			if (pCollider.gameObject.tag.Equals(TagManager.CHECK_TARGET))
			{
				_faceRenderer.sprite = _facePattern[0];
			}
		});
		manager.AddElement(clearJudge);
		for (int i = 0; i < checkAreas.Length; i++)
		{
			QuestionElement judge = QuestionElement.Create(checkAreas[i], EventTarget.CollisionType.TRIGGER_ENTER, true);
			// Called before AddOnHitAction, so the handler pair below is attached after the
			// element's collider events are cleared.
			judge.AllDeleteColliderEvents();
			judge.AddOnHitAction((Collider2D pCollider) => {
				if (pCollider.gameObject.tag.Equals(TagManager.CHECK_TARGET))
				{
					// パーツを押している
				}
			}, (Collider2D pCollider) => {
				if (pCollider.gameObject.tag.Equals(TagManager.CHECK_TARGET))
				{
					_faceRenderer.sprite = _facePattern[0];
				}
			});
		}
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
