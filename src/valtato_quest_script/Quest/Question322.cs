/*
 * Gives every check target an element that clears on entering a clear target's trigger and tints
 * the target m_Color. It also registers a reset delegate that turns the target white again. Lines
 * are drawn for targets whose rigidbody object has an AnchoredJoint2D.
 */
using UnityEngine;

public class Question322 : QuestionBase {

	private const string COLLISION = "Question322_Collision";

	public Question322() : base() { }

	protected override void Start() {
		base.Start();

		QuestionJudgeManager _judgeManager = QuestionJudgeManager.Create();

		//----- チェックターゲットを取得 -----//
		GameObject[] _targets = GameObject.FindGameObjectsWithTag(Tags.CHECK_TARGET);

		for(int i = 0; i < _targets.Length; i++) {

			QuestionElement _element = QuestionElement.Create(_targets[i], EventTarget.CollisionType.TRIGGER_ENTER, true);

			_element.SetCompareAttribute(QuestionElement.CompareType.TAG, Tags.CHECK_TARGET, Tags.CLEAR_TARGET);
			_element.AddOnClearAction((pObject) => {
				// Both lambdas capture the _element declared inside this loop pass, so each
				// recolors only its own target.
				_element.gameObject.SetColor(m_Color);
			});

			_judgeManager.AddElement(_element);

			// The joint check reads the object that holds the rigidbody. AnchoredJoint2D is the
			// base of SpringJoint2D, so other anchored joints also get a line.
			Rigidbody2D _rigid = _targets[i].GetRigidbody();

			Debug.Log(_rigid.gameObject.GetComponent<AnchoredJoint2D>());


			//----- ターゲットがスプリングジョイントを持っていたら、ラインを表示 -----//
			if((_rigid.gameObject.GetComponent<AnchoredJoint2D>()) != null) {
				_targets[i].AddComponent<AnchoredJointLineRenderer>();
			}

			RegisterResetDelegate(()=> {
				_element.gameObject.SetColor(Color.white);
			});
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
