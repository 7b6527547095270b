using UnityEngine;

/// <summary>
/// 問題 73
/// 
/// </summary>
public class Question73 : QuestionBase 
{
	// 使用クラス名
	private const string COLLISION = "Question73_Collision";

	// 判定オブジェクトに引っかかっているか
	private bool m_ObjectHit = false;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Question73() : base()
	{

	}

	// Use this for initialization
	protected override void Start () 
	{
		// 継承元の初期化を呼ぶ
		base.Start ();

		// ターゲットの設定をする
		GameObject target = GameObject.FindGameObjectWithTag ("check_target");
        
		// ターゲットの挙動を変える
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
        if (m_GameClear == false && m_ObjectHit)
        {
            if (m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName( END_ANIME_NAME))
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
	/// オブジェクトが当たった
	/// </summary>
	public void ObjectEnter( GameObject _collider )
	{
		m_ObjectHit = true;
        m_ClearCountAnime.SetBool(INIT_KEY, false);
        m_ClearCountAnime.SetBool(RESET_KEY, false);
    }

	/// <summary>
	/// オブジェクトが離れた
	/// </summary>
	public void ObjectExit( GameObject _collider )
	{
		m_ObjectHit = false;
        m_ClearCountAnime.SetBool(RESET_KEY, true);
    }
}
