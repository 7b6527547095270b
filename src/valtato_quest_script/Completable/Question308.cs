/*
 * Judges two kinds of conditions. Each quest item starts in the cleared state and is checked on
 * trigger entry against clear targets, while the clear target is checked on trigger entry against
 * check targets. Start freezes the quest items, draws a line on the check target and on quest
 * items that hang from a spring joint, and registers every element with a clear-count judge
 * manager.
 */
using UnityEngine;

public class Question308 : QuestionBase {

	private const string COLLISION = "Question308_Collision";


	public Question308() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- 動かない物体設定 -----//
		StandStillObject.InitAll(Tags.QUEST_ITEM);

		//----- チェックオブジェクトにAnchoredJointLineRendererを追加 -----//
		GameObject.FindGameObjectWithTag(Tags.CHECK_TARGET).AddComponent<AnchoredJointLineRenderer>();

		//---------- クリア判定 ----------//
		_judgeManager.SetClearCount(true);

		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.QUEST_ITEM);

		// Each quest item needs a parent object, because the joint is read from the parent.
		for(int i = 0; i < _targets.Length; i++) {

			//----- ターゲットがスプリングジョイントを持っていたら、ラインを表示 -----//
			if((_targets[i].transform.parent.gameObject.GetComponent<SpringJoint2D>()) != null) {
				_targets[i].AddComponent<AnchoredJointLineRenderer>();
			}

			QuestionElement _element = _targets[i].AddComponent<QuestionElement>();

			_element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.QUEST_ITEM, Tags.CLEAR_TARGET);
			// Only the quest item elements get this default state; the clear target's element
			// below is left as Init sets it.
			_element.SetDafaultClearState(true);

			_judgeManager.AddElement(_element);
		}

		//-----  クリアオブジェクト設定  -----//
		GameObject _clear = GameObject.FindGameObjectWithTag(Tags.CLEAR_TARGET);

		QuestionElement _clearElement = _clear.AddComponent<QuestionElement>();
		_clearElement.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
		_clearElement.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CLEAR_TARGET, Tags.CHECK_TARGET);

		_judgeManager.AddElement(_clearElement);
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
	
	/*
	 * リセット
	 */
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
