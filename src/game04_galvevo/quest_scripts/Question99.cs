using UnityEngine;

/// <summary>
/// 問題99:
/// Animatorでクリア判定をする
/// </summary>
public class Question99 : QuestionBase
{
	
	private const string COLLISION = "Question99_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();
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

	public void ColliderStay(){
		m_ClearCountAnime.SetBool (INIT_KEY, false);
		m_ClearCountAnime.SetBool (RESET_KEY, true);
	}

	public void ColliderExit(){
		m_ClearCountAnime.SetBool (RESET_KEY, false);
	}
}
