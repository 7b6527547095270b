/*
 * Holds the scene-independent 2D physics gravity setting. SetGravity writes Physics2D.gravity for
 * one of eight directions, zero gravity or the default, and records whether gravity is
 * non-default. GravityScale is a stored value that starts at 1, and only the DEFAULT case resets
 * it.
 */
using UnityEngine;

/// <summary>
/// 重力(ギミック用)を管理
/// </summary>
public class GravityManagerScript : SingletonScript<GravityManagerScript>
{
	GameObject m_BG;
	bool m_IsAbnormalGravity = false;       // 異常な重力になってるかの判定
	float m_GravityScale;

    /// <summary>
    /// 重力方向
    /// </summary>
	public enum Gravity
	{
		DEFAULT,
		TOP,
		TOP_RIGHT,
		RIGHT,
		BOTTOM_RIGHT,
		BOTTOM,
		BOTTOM_LEFT,
		LEFT,
		TOP_LEFT,
		ZERO_GRAVITY,
		UNKNOWN
	}

    /// <summary>
    /// 現在の重力スケール
    /// </summary>
	public float GravityScale
	{
		get { return m_GravityScale; }
		set { m_GravityScale = value; }
	}

    /// <summary>
    /// 異常な重力になっているか判定
    /// </summary>
	public bool IsAbnormalGravity
	{
		get { return m_IsAbnormalGravity; }
	}

    /// <summary>
    /// 初期化
    /// </summary>
	void Awake()
	{
		if(this != SingletonScript<GravityManagerScript>.Instance )
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);

		GravityScale = 1f;
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

    /// <summary>
    /// 重力を設定
    /// </summary>
    /// <param name="_g"></param>
	public void SetGravity(Gravity _g)
	{
		if (_g == Gravity.DEFAULT)
		{
			// Every value except DEFAULT counts as abnormal, including BOTTOM and UNKNOWN, even
			// though their vector equals the default one.
			m_IsAbnormalGravity = false;
		}
		else
		{
			m_IsAbnormalGravity = true;
		}

		switch (_g)
		{
		case Gravity.DEFAULT:
			Physics2D.gravity = new Vector2(0f, -9.81f);
			m_GravityScale = 1;
			DeleteBlackHole();
			break;
		case Gravity.TOP:
			Physics2D.gravity = new Vector2(0f, 9.81f);
			break;
		case Gravity.TOP_RIGHT:
			// Diagonal components of 6.95 give a length of about 9.83 (6.95 × √2), close to the
			// 9.81 used on the axes.
			Physics2D.gravity = new Vector2(6.95f, 6.95f);
			break;
		case Gravity.RIGHT:
			Physics2D.gravity = new Vector2(9.81f, 0f);
			break;
		case Gravity.BOTTOM_RIGHT:
			Physics2D.gravity = new Vector2(6.95f, -6.95f);
			break;
		case Gravity.BOTTOM:
			Physics2D.gravity = new Vector2(0f, -9.81f);
			break;
		case Gravity.BOTTOM_LEFT:
			Physics2D.gravity = new Vector2(-6.95f, -6.95f);
			break;
		case Gravity.LEFT:
			Physics2D.gravity = new Vector2(-9.81f, 0f);
			break;
		case Gravity.TOP_LEFT:
			Physics2D.gravity = new Vector2(-6.95f, 6.95f);
			break;
		case Gravity.ZERO_GRAVITY:
			Physics2D.gravity = Vector2.zero;
			break;
		default:
			Physics2D.gravity = new Vector2(0f, -9.81f);
			break;
		}
	}

	void DeleteBlackHole()
	{
		// Uses Unity's object truth test, so an already destroyed object also counts as absent.
		if(m_BG)
		{
			GameObject.Destroy (m_BG);
			m_BG = null;
		}
	}
}
