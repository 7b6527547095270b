using UnityEngine;

/// <summary>
/// 問題 74
/// 
/// </summary>
public class Question74 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question74_Collision";


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question74() : base()
	{
	}

	// Use this for initialization
	protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

		// ターゲットの設定をする
		GameObject target = GameObject.FindGameObjectWithTag ("check_target");
		target.AddComponent( System.Type.GetType( COLLISION ) );

		// 色変えて判別しやすくする
		SpriteRenderer spr = target.GetComponent<SpriteRenderer>();
		spr.color = m_Color;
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

	public void GameClear(GameObject _collider)
    {
        SpriteRenderer render = _collider.GetComponent<SpriteRenderer>();
        render.color = m_Color;
        render.sortingOrder = 3;
		m_GameClear = true;
	}
}
