/*
 * Frees a falling piece for physics and adds trigger elements that match colliders by name. Once
 * the puzzle is cleared, Update calls DestroyTetoris, which hides both pieces and switches off
 * their colliders.
 */
using UnityEngine;

public class Question314 : QuestionBase {

	private const string COLLISION = "Question314_Collision";

	public Question314() : base() { }

	protected override void Start() {
		base.Start();

		//---------- クリア判定 ----------//
		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		_judgeManager.SetClearCount(true);

		GameObject _tetoris = GameObject.Find("parts_magatta_tetorisu");
		_tetoris.GetRigidbody().isKinematic = false;

		//----- 触ると、ステージのテトリスが崩れる -----//
		for(int i = 0; i < 4; i++) {

			// The index advances twice per pass. With i = 0 this finds collider0 and collider1;
			// the loop step then moves i to 2 for collider2 and collider3; then i = 4 ends the
			// loop, giving two elements.
			GameObject _colliderA = GameObject.Find("collider" + i);
			GameObject _colliderB = GameObject.Find("collider" + ++i);

			QuestionElement _element = _colliderA.AddComponent<QuestionElement>();

			_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
			// Each element on colliderA matches the name of its partner colliderB, so the collider
			// objects must keep exactly these names.
			_element.SetCompareAttribute(QuestionElement.CompareType.NAME, _colliderA.name, _colliderB.name);

			_judgeManager.AddElement(_element);
		}
	}

	/// <summary>
	/// テトリス崩壊
	/// </summary>
	private void DestroyTetoris() {
		
		GameObject _stageTetoris = GameObject.Find("parts_jelly_tetris");
		GameObject _partTetoris = GameObject.Find("parts_magatta_tetorisu");

		// Only the first SpriteRenderer found on each object is hidden, while every Collider2D
		// found is disabled.
		ExtendUtil.GetComponentList<SpriteRenderer>(_stageTetoris)[0].enabled = false;
		ExtendUtil.GetComponentList<SpriteRenderer>(_partTetoris)[0].enabled = false;

		Collider2D[] _stageColiders = ExtendUtil.GetComponentList<Collider2D>(_stageTetoris);
		Collider2D[] _partColiders = ExtendUtil.GetComponentList<Collider2D>(_partTetoris);

		for(int i = 0; i < _stageColiders.Length; i++) {
			_stageColiders[i].enabled = false;
		}

		for(int i = 0; i < _partColiders.Length; i++) {
			_partColiders[i].enabled = false;
		}
	}

	/**
	 * 更新
	 */
	protected override void Update() {
		base.Update();

		// DestroyTetoris runs on every frame while m_GameClear stays true, repeating the same
		// disables each time.
		if(m_GameClear) {
			DestroyTetoris();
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
	
	/**
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
