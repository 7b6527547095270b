/*
 * Tints the check target and attaches the collision component to the clear target. That component
 * is kept in m_QuestionScript so that ResetQuestion can call its Reset after the base reset.
 * GameClear recolors the colliding object and sets m_GameClear.
 */
using UnityEngine;
using System;

public class Question32 : QuestionBase {

	private const string COLLISION = "Question32_Collision";
	private Question32_Collision m_QuestionScript;

	public Question32() : base() { }

	protected override void Start() {
		base.Start();

		GameObject _target = GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET);

		SpriteRenderer _targetSprite = _target.GetComponent<SpriteRenderer>();
		
		_targetSprite.color = m_Color;

		GameObject _clear = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		// The cast to Question32_Collision means COLLISION must name that class; any other type
		// would fail the cast here.
		m_QuestionScript = (Question32_Collision)_clear.AddComponent(Type.GetType(COLLISION));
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

		m_QuestionScript.Reset();
	}

	public void GameClear(GameObject _collider) {
		
		//----- 画像の色を変更する -----//
		SpriteRenderer _colliderSprite = _collider.GetComponent<SpriteRenderer>();

		_colliderSprite.color = m_Color;

		//----- 色を変更した際に、マスクが効かなくなるので、再度マスクを有効化 -----//
		_colliderSprite.sortingOrder = 3;

		m_GameClear = true;
	}
}
