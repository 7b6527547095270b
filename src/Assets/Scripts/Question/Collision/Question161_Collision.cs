/*
 * Extends ClearChecker so an object can wait frozen until a drawn line touches it, and so the
 * clear fires only once every instance of its kind is touching a partner. Awake saves the sprite
 * colour before Start locks the body and paints it yellow. A contact tagged DRAW_ROOT unlocks the
 * body and restores that saved colour.
 */
using UnityEngine;

/// <summary>
/// Question161系(Question161 を継承する問題)の判定補助の基底
/// 
/// isStandStill なら、描いた線(draw_root)が触れるまで剛体を止めておく(黄色)。
/// 触れると動き出して m_MoveColor になる。問題のリセットで Question161 が LockRigidBody() を呼ぶ。
/// 既定の判定: 同じ種類の判定補助がすべて判定相手(既定: check_target → clear_target)に触れたら
/// GameClear(相手)(問題に無ければ GameClear())。
/// Question161: ボール二つ(check_target)を動く足場から落として黒板(clear_target)に入れる
/// </summary>
public class Question161_Collision : ClearChecker
{
	// ---------------------- << 変数定義 >> --------------------------- //
	public int		id;
	public bool		isStandStill;
	public Color	m_MoveColor = Color.white;

	private bool	m_Locked;

	// ---------------------- << 継承関数 >> --------------------------- //
	protected virtual void Awake()
	{
		SpriteRenderer _renderer = GetComponent<SpriteRenderer>();
		if( _renderer != null ){
			// This runs in Awake, before Start, so the saved colour is the original and not the
			// yellow set by LockRigidBody; it also replaces any value set in the inspector.
			m_MoveColor = _renderer.color;
		}
	}

	protected override void Start()
	{
		base.Start();
		if( isStandStill ){
			LockRigidBody();
		}
	}

	protected override void OnContactEnter( Collider2D _other )
	{
		// Contacts are ignored once the body is released, so a drawn line matters only while the
		// body is locked.
		if( !m_Locked ){ return; }
		Rigidbody2D _body = _other.attachedRigidbody;
		// Matches a collider tagged DRAW_ROOT, or one whose attached rigidbody carries that tag.
		if( _other.CompareTag(DRAW_ROOT) || (_body != null && _body.CompareTag(DRAW_ROOT)) ){
			ReleaseRigidBody();
		}
	}

	protected override void OnPartnerEnter( GameObject _partner )
	{
		foreach( Question161_Collision _c in FindSameKind<Question161_Collision>() ){
			// Example: with two balls, the first to touch finds the second not touching and
			// returns. The second ball then finds both touching and reaches base.OnPartnerEnter.
			if( !_c.IsTouching ){ return; }
		}
		base.OnPartnerEnter(_partner);
	}

	// ---------------------- << 公開関数 >> --------------------------- //
	/// <summary>
	/// 剛体を止める(線が触れるまで動かない)
	/// </summary>
	public void LockRigidBody()
	{
		Rigidbody2D _body = gameObject.GetRigidbody();
		if( _body != null ){
			_body.isKinematic = true;
		}
		gameObject.SetColor(Color.yellow);
		m_Locked = true;
	}

	protected void ReleaseRigidBody()
	{
		Rigidbody2D _body = gameObject.GetRigidbody();
		if( _body != null ){
			_body.isKinematic = false;
		}
		gameObject.SetColor(m_MoveColor);
		m_Locked = false;
	}
}
