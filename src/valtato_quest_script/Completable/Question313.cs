/*
 * Clears through a collision check against the bottom of the field, plus one element per quest
 * item. Each of these elements starts cleared and is judged on collision with check targets. Each
 * quest item turns m_Color when its element clears and goes back to white when it resets.
 */
using UnityEngine;

public class Question313 : QuestionBase {
	
	private const string COLLISION = "Question313_Collision";

	public Question313() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		_judgeManager.SetCollisionToField(Tags.FIELD_BOTTOM);

		GameObject[] _objects = GameObject.FindGameObjectsWithTag(Tags.QUEST_ITEM);

		for(int i = 0; i < _objects.Length; i++) {
			// The clear and reset callbacks capture the _question declared inside this loop pass,
			// so each one recolors only its own item.
			QuestionElement _question = _objects[i].AddComponent<QuestionElement>();

			_question.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
			_question.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.QUEST_ITEM, Tags.CHECK_TARGET);
			_question.SetDafaultClearState(true);
			
			//----- クリア -----//
			_question.AddOnClearAction((pObject) => {
				_question.gameObject.SetColor(m_Color);
			});

			//----- リセット -----//
			_question.AddOnResetAction((pValue) => {
				_question.gameObject.SetColor(Color.white);
			});

			_judgeManager.AddElement(_question);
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
