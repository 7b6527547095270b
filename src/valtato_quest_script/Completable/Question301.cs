/*
 * Turns every check target into a condition that is met when it collides with a quest item, and
 * tints each target with m_Color once its condition is met. Start first freezes the check targets,
 * then adds joint lines to those whose parent has a SpringJoint2D, then registers one
 * QuestionElement per target with the judge manager. Start also disables the colliders of the left
 * and right walls, and OnDisable enables them again, so the left and right fields are state shared
 * by those two methods.
 */
using UnityEngine;

public class Question301 : QuestionBase {

	private const string COLLISION = "Question301_Collision";
	private GameObject left;
	private GameObject right;

	public Question301() : base() { }

	protected override void Start() {
		base.Start();

		//----- 移動を止める物体を先に初期化 -----//
		StandStillObject.InitAll(Tags.CHECK_TARGET);

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- ターゲットの配列を作成 -----//
		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		for(int i = 0; i < _targets.Length; i++) {

			//----- スプリングジョイントを持っていた場合、線を表示する。動く対象だけだからだ。 -----//
			if(_targets[i].transform.parent.gameObject.GetComponent<SpringJoint2D>() != null) {
				
				//----- 配列が動く対象だった場合、LineRendererを追加 -----//
				_targets[i].AddComponent<AnchoredJointLineRenderer>();
			}

			QuestionElement _element = _targets[i].AddComponent<QuestionElement>();

			_element.Init(EventTarget.CollisionType.COLLISION_ENTER, false);
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CHECK_TARGET, Tags.QUEST_ITEM);
			// The lambda captures the _element declared inside this loop pass, so each target
			// recolors itself rather than the last target in the loop.
			_element.AddOnClearAction((pObject) => {
				_element.gameObject.SetColor(m_Color);
			});

			_judgeManager.AddElement(_element);
		}

		//----- 左の壁と右の壁を取得 -----//
		left = GameObject.FindGameObjectWithTag(Tags.FIELD_LEFT);
		right = GameObject.FindGameObjectWithTag(Tags.FIELD_RIGHT);

		//----- 壁を押せないように、colliderを外す -----//
		left.GetComponent<Collider2D>().enabled = false;
		right.GetComponent<Collider2D>().enabled = false;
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

	private void OnDisable() {

		//----- このスクリプトが無効になった時、壁のcolliderを元に戻す。 -----//
		left.GetComponent<Collider2D>().enabled = true;
		right.GetComponent<Collider2D>().enabled = true;
	}
}
