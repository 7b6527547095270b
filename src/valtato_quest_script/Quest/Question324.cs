/*
 * Places an element on each clear target that clears on trigger entry. The element hides the
 * target's sprite when cleared and shows it again on reset. No compare attribute is set on these
 * elements here.
 */
using UnityEngine;

public class Question324 : QuestionBase {

	private const string COLLISION = "Question324_Collision";

	public Question324() : base() { }

	protected override void Start() {
		base.Start();

		//---------- クリア判定 ----------//
		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- クリアオブジェクトを配列に格納 -----//
		GameObject[] _clear = GameObject.FindGameObjectsWithTag(Tags.CLEAR_TARGET);

		//----- クリアオブジェクトに QuestionElement を追加 -----//
		for(int i = 0; i < _clear.Length; i++) {
			QuestionElement _element = _clear[i].AddComponent<QuestionElement>();
			_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);

			// Each callback captures the _element declared inside this loop pass, so only that
			// target's sprite changes.
			_element.AddOnClearAction((pObject) => {
				_element.GetComponent<SpriteRenderer>().enabled = false;
			});

			_element.AddOnResetAction((pValue) => {
				_element.GetComponent<SpriteRenderer>().enabled = true;
			});

			_judgeManager.AddElement(_element);
		}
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
