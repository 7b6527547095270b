/*
 * Tints the check target with m_Color, attaches the collision component named by COLLISION to it,
 * and moves the text position down by 0.2. GameClear recolors the colliding object and sets
 * m_GameClear, which CheckClear reports.
 */
using UnityEngine;
using System;

public class Question3 : QuestionBase {
	
	private const string COLLISION = "Question3_Collision";


	public Question3() : base() { }

	protected override void Start() {
		base.Start();

		GameObject _target = GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET);
		
		// Type.GetType looks up the component class by the COLLISION string at runtime, so
		// renaming that class means changing the constant too.
		_target.AddComponent(Type.GetType(COLLISION));

		SpriteRenderer _targetSprite = _target.GetComponent<SpriteRenderer>();

		_targetSprite.color = m_Color;

		//----- テキストの座標を少し下にずらす -----//
		m_TextPos.y -= 0.2f;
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

	public void GameClear(GameObject _collider) {
		
		//----- 画像の色を変更する -----//
		SpriteRenderer _colliderSprite = _collider.GetComponent<SpriteRenderer>();

		_colliderSprite.color = m_Color;

		//----- 色を変更した際に、マスクが効かなくなるので、再度マスクを有効化 -----//
		_colliderSprite.sortingOrder = 3;

		m_GameClear = true;
	}
}
