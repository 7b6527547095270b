/*
 * Clears the question while exactly one check_target object has entered the clear_target's
 * EventTarget. The enter handler counts hits, and the exit handler decrements only for the object
 * that made the count reach 1.
 */
using UnityEngine;

public class Question1061 : QuestionBase {
	private const string COLLISION = "Question1061_Collision";

	/// <summary>
	/// 問題のインスタンスを作成
	/// </summary>
	public Question1061() : base() {
	}

	// 問題の初期化
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

        QuestionElement _element = QuestionElement.Create(gameObject);
		EventTarget _target = GameObject.FindGameObjectWithTag("clear_target").GetComponent<EventTarget>();
        int _count = 0;
        int _hittedId = -1;
		_target.AddOnHitAction(
			(Collider2D collider) => {
				if (!collider.gameObject.tag.Equals("check_target")) {
					return;
				}
				_count++;
                // A second check_target entering raises the count from 1 to 2, which sets IsClear
                // to false.
                _element.IsClear = (_count == 1);
                if(_element.IsClear)
                {
                    _hittedId = collider.gameObject.GetInstanceID();
                }
			},
            (collider) =>
            {
                // After the remembered object leaves, _hittedId becomes 0, so exits by other
                // objects leave _count unchanged.
                if (collider.gameObject.GetInstanceID() == _hittedId && _count > 0)
                {
                    _count--;
                    _hittedId = 0;
                }
            }
		);

        _manager.AddElement(_element);
        RegisterResetDelegate(()=> {
			_count = 0;
		});
	}

	// 問題の更新
	protected override void Update () {
		base.Update();
	}

	/// <summary>
	/// 問題のCLEARフラグを返す
	/// </summary>
	/// <returns><c>true</c>, if clear was checked, <c>false</c> otherwise.</returns>
	public override bool CheckClear() {
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// </summary>
	public override void ResetQuestion() {
		base.ResetQuestion();
	}
}
