using UnityEngine;

/// <summary>
/// 問題 76
/// 
/// </summary>
public class Question76 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question76_Collision";


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question76() : base()
	{
	}

	// Use this for initialization
	protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

		// ターゲットの設定をする
		GameObject[] targets = GameObject.FindGameObjectsWithTag ("check_target");
		int targetLength = targets.Length;
		for(int i = 0; i < targetLength; ++i)
		{
			targets [i].AddComponent( System.Type.GetType( COLLISION ) );
		}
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
