using UnityEngine;

/// <summary>
/// 問題 77
/// 
/// </summary>
public class Question77 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question77_Collision";

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question77() : base()
	{
	}

	// Use this for initialization
	protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

		// ボタンの設定
		GameObject target = GameObject.FindGameObjectWithTag ("clear_target");
		target.AddComponent( System.Type.GetType( COLLISION ) );
	}
	
	// Update is called once per frame
	protected override void Update ()
	{
		// 継承元のアップデートを呼ぶ
		base.Update ();
    }

	/// <summary>
	/// クリア状態を取得する
	/// </summary>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// 問題をリセットする
	/// </summary>
	public override void ResetQuestion()
	{
		// 継承元のリセットを通す
		base.ResetQuestion();
    }
}
