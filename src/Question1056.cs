/*
 * Builds a question that clears once every QuestionElement in the scene has been moved onto its
 * matching "_REF" object. Each element's clear action animates its body there, and the end of the
 * rotation bumps a shared counter. A separate check element compares that counter to the element
 * count.
 */
using UnityEngine;

public class Question1056 : QuestionBase {
	private const string COLLISION = "Question1056_Collision";

	public Question1056() : base() {

	}

	// Use this for initialization
	protected override void Start () {
		base.Start();
		QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
		QuestionElement[] _elements = FindObjectsOfType<QuestionElement>();
		QuestionElement _allCheck = QuestionElement.Create(gameObject);
		GameObject _cover = GameObject.Find("COLOR");
		int _count = 0;

		foreach (var element in _elements) {
			Rigidbody2D _body = element.gameObject.GetRigidbody();
			AnimationNode _anim = _body.gameObject.GetComponent<AnimationNode>();

			element.AddOnClearAction((obj) => {
				// リファレンスを取得
				var _refObj = GameObject.Find(_body.gameObject.name + "_REF");
				// 所定の位置に移動させる
				_body.isKinematic = true;
				_anim.AnimatePosition(_refObj.transform.position, 0.3f);
				// Only the rotation's completion callback increments _count; with three elements,
				// the check turns clear once it reaches 3.
				_anim.AnimateRotation(_refObj.transform.eulerAngles, 0.3f, () => _count++);
			});

			// リセット時に専用の挙動をうけつける
			RegisterResetDelegate(() => {
				_body.isKinematic = false;
				_anim.ClearAnimation();
				// Every element registers this delegate, so _count is zeroed once per element on
				// reset, with the same result.
				_count = 0;
			});
		}

		_allCheck.AddOnUpdateDelegate((n) => {
			// 全て所定の位置にあるか確認
			_allCheck.IsClear = (_count == _elements.Length);
		});
		_manager.AddElement(_allCheck);

		// クリアした時の挙動を記載する
		_manager.RegisterOnGameClearDelegate(delegate () {
			// The clear is held back until the 0.5-second fade to white finishes, with input
			// blocked during the fade.
			_manager.PreventGameClear();
			SetIsReceiveInput(false);
			var _cr = _cover.GetComponent<AnimationNode>();
			_cr.AnimateColor(Color.white, 0.5f, () => {
				SetIsReceiveInput(true);
				_manager.GameClear();
			});
		});
	}

	// Update is called once per frame
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// Problem's clear check
	/// </summary>
	/// <returns><c>true</c>, if clear was checked, <c>false</c> otherwise.</returns>
	public override bool CheckClear() {
		return m_GameClear;
	}

	/// <summary>
	/// Resets the question.
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
