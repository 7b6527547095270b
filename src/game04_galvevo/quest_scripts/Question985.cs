using UnityEngine;

public class Question985 : QuestionBase
{
	
	private const string COLLISION = "Question985_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // QuestionJudgeManager
        QuestionJudgeManager manager = gameObject.GetComponent<QuestionJudgeManager>();

        // GameObject
        GameObject _dalroLor = GameObject.FindGameObjectWithTag("check_target");

        // Only Element
        QuestionElement _element = QuestionElement.Create(_dalroLor);
        _element.SetClearRotationLimit(0, 7);
        _element.AddOnUpdateDelegate(delegate(int n)
        {
            _element.IsClear = _element.CheckRotation();
        });

        manager.AddElement(_element);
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
