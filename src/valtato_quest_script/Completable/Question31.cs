/*
 * Tints the check target, attaches its collision component by type name, and clears once the
 * clear-count animator reaches END_ANIME_NAME. ColliderStay holds the animator in reset while an
 * object is held, and ColliderExit sets RESET_KEY false again.
 */
using UnityEngine;
using System;

public class Question31 : QuestionBase {

	private const string COLLISION = "Question31_Collision";
	
	public Question31() : base() { }
	
	protected override void Start() {
		base.Start();

		GameObject _target = GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET);

		_target.AddComponent(Type.GetType(COLLISION));

		SpriteRenderer _targetSprite = _target.GetComponent<SpriteRenderer>();

		_targetSprite.color = m_Color;
	}


	/**
	 * 更新
	 */
	protected override void Update() {
		base.Update();

		// Once m_GameClear is set, the animator state is no longer polled, so the clear stays set
		// even if the animation moves on.
		if(!m_GameClear) {

			if(m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME)) {
				m_GameClear = true;
			}
		}
	}

	/**
	 * クリアチェック
	 * ture : クリア
	 * false : 失敗
	 */
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	/*
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}

	/**
	 * 物を持っている間呼ばれる
	 */
	public void ColliderStay() {
		m_ClearCountAnime.SetBool(INIT_KEY, false);
		m_ClearCountAnime.SetBool(RESET_KEY, true);
	}

	/**
	 * 物を置いた際に呼ばれる.
	 */
	public void ColliderExit() {
		m_ClearCountAnime.SetBool(RESET_KEY, false);
	}
}
