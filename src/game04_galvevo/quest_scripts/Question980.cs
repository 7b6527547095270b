/*
 * Clears when Ball's trigger-enter tag check against "clear_target" passes. It also registers a
 * game-clear callback that paints the object tagged "field_left" with the colour (1, 0, 1).
 */
using UnityEngine;

public class Question980 : QuestionBase
{
	
	private const string COLLISION = "Question980_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

		QuestionJudgeManager manager = QuestionJudgeManager.Create();
		manager.SetTextPosition (new Vector2 (-3.4f, 0));

		GameObject _ball = GameObject.Find ("Ball");
		QuestionElement _element = QuestionElement.Create (_ball, EventTarget.CollisionType.TRIGGER_ENTER, false);
		_element.SetCompareAttribute (QuestionElement.CompareType.TAG, _ball.tag, "clear_target");
		manager.AddElement (_element);

		// Runs only once the manager reports a game clear, so the recolour is a result of the
		// clear and has no part in judging it.
		manager.RegisterOnGameClearDelegate (delegate {
			GameObject field = GameObject.FindWithTag ("field_left");
			field.SetColor(new Color(1, 0, 1));
		});

	}

	/// <summary>
	/// 更新時の処理を記述する
	/// </summary>
	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// クリア判定をチェックする
	/// IN: 引数なし
	/// OUT: クリア(true) or クリアじゃない(false)
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// QuestionManagerScript.ResetQuestion()をオーバーライドしたもの
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
