using UnityEngine;

/// <summary>
/// 問題 75
/// 
/// </summary>
public class Question75 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question75_Collision";


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question75() : base()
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

        if (m_GameClear == false)
        {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME))
            {
                // クリア状態にする
                m_GameClear = true;
            }
        }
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

	/// <summary>
	/// オブジェクトが当たっている間
	/// </summary>
	public void ColliderStay()
	{
		// ゲームクリアを待つ
		m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }

	/// <summary>
	/// オブジェクトが離れた
	/// </summary>
	public void ColliderExit ()
	{
        // リセット通知を切る
        m_ClearCountAnime.SetBool(RESET_KEY, false);

	}
}
