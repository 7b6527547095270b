/*
 * Binds problem numbers 101 to 199 to collision helpers. Most are empty subclasses that take their
 * whole behaviour from ClearChecker, HitChecker, Question161_Collision or Question89_Collision,
 * and a few override partner tags or contact hooks. A helper sees contacts only through the
 * QuestionCollision hooks and talks to the problem by calling its public functions by name through
 * Call, so each name passed here must match a public method on the problem type, or an error is
 * logged instead. Helpers that keep their own lists or flags clear them in Reset, which base Start
 * registers with the problem's reset. Properties such as Clear, OutBall or hasBall are read by the
 * problem.
 */
using UnityEngine;
using System.Collections.Generic;

// 問題 101〜199 の当たり判定補助。付け先は問題の Start(または問題のプレハブ)、判定相手は既定で
// check_target → clear_target、clear_target / check_area → check_target(QuestionCollision 参照)

// ---- 判定相手に触れたら GameClear(相手)(問題に無ければ GameClear()) ----
public class Question102_Collision : ClearChecker {}
public class Question107_Collision : ClearChecker {}	// Question107.GameClear()
public class Question110_Collision : ClearChecker {}	// clear_target
public class Question111_Collision : ClearChecker {}	// clear_target
public class Question130_Collision : ClearChecker {}	// clear_target
public class Question131_Collision : ClearChecker {}	// clear_target
public class Question132_Collision : ClearChecker {}
public class Question136_Collision : ClearChecker {}
public class Question137_Collision : ClearChecker {}
public class Question140_Collision : ClearChecker {}	// clear_target
public class Question142_Collision : ClearChecker {}
public class Question143_Collision : ClearChecker {}	// clear_target
public class Question144_Collision : ClearChecker {}	// clear_target
public class Question145_Collision : ClearChecker {}
public class Question146_Collision : ClearChecker {}
public class Question147_Collision : ClearChecker {}
public class Question148_Collision : ClearChecker {}	// clear_target
public class Question149_Collision : ClearChecker {}	// clear_target
public class Question150_Collision : ClearChecker {}	// clear_target
public class Question152_Collision : ClearChecker {}	// clear_target
public class Question153_Collision : ClearChecker {}	// clear_target
public class Question154_Collision : ClearChecker {}	// clear_target
public class Question155_Collision : ClearChecker {}	// clear_target
public class Question157_Collision : ClearChecker {}	// clear_target(ナナメのゴールにボールを入れる)
public class Question158_Collision : ClearChecker {}	// clear_target
public class Question168_Collision : ClearChecker {}
public class Question171_Collision : ClearChecker {}	// clear_target
public class Question172_Collision : ClearChecker {}	// clear_target(ボールが板の上につく)
public class Question173_Collision : ClearChecker {}	// clear_target
public class Question175_Collision : ClearChecker {}
public class Question176_Collision : ClearChecker {}
public class Question177_Collision : ClearChecker {}
public class Question178_Collision : ClearChecker {}	// clear_target
public class Question179_Collision : ClearChecker {}	// check_target すべて(どれか一つ)
public class Question188_Collision : ClearChecker {}
public class Question189_Collision : ClearChecker {}
public class Question195_Collision : ClearChecker {}

/// <summary>check_target が色を付けた判定エリア(check_area)に触れたら GameClear()(Question89 と同じ)</summary>
public class Question105_Collision : Question89_Collision {}

// ---- Question161 系: 同じ種類の補助すべてが判定相手に触れたら GameClear(相手) ----
public class Question167_Collision : Question161_Collision {}
public class Question182_Collision : Question161_Collision {}
public class Question191_Collision : Question161_Collision {}
public class Question196_Collision : Question161_Collision {}

// ---- 何かが当たったら IsHit()(問題はすべて当たったらクリア) ----
public class Question101_Collision : HitChecker {}		// clear_target(ボタン)
public class Question103_Collision : HitChecker {}
public class Question104_Collision : HitChecker {}
public class Question106_Collision : HitChecker {}		// clear_target
public class Question108_Collision : HitChecker {}
public class Question109_Collision : HitChecker {}
public class Question114_Collision : HitChecker {}
public class Question118_Collision : HitChecker {}

/// <summary>check_target にいま何か触れているか(問題はすべて触れている間カウント)</summary>
public class Question112_Collision : HitChecker
{
	/// <summary>
	/// Reports current contact rather than past contact. With ANY partners this is true while any
	/// outside collider is tracked, and it turns false when the last such collider's exit arrives.
	/// </summary>
	public bool HitCheck()
	{
		return IsTouching;
	}
}

/// <summary>check_target がいま clear_target に触れているか(問題はすべて触れている間カウント)</summary>
public class Question115_Collision : QuestionCollision
{
	/// <summary>
	/// Uses the default partner rule, so on a check_target this is true while a clear_target
	/// object, or the tagged rigidbody object of a touching collider, is in contact.
	/// </summary>
	public bool Clear { get { return IsTouching; } }
}

// ---- 判定相手に触れている間はカウントを止め(ColliderStay)、離れるとカウント(ColliderExit) ----
public class Question134_Collision : ClearChecker { public Question134_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question135_Collision : ClearChecker { public Question135_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question139_Collision : ClearChecker { public Question139_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question159_Collision : ClearChecker { public Question159_Collision() : base("ColliderStay", "ColliderExit", true) {} }

/// <summary>
/// check_area: check_target が入っている間 ColliderStay、出たら ColliderExit。
/// Question116 ではこの名前の意味が逆(Stay でカウント、Exit で中止)で、INIT_KEY を下ろすのは ColliderExit だけなので、
/// 二度目に入ったときからカウントする
/// </summary>
public class Question116_Collision : ClearChecker { public Question116_Collision() : base("ColliderStay", "ColliderExit", true) {} }

// ---- 判定相手に触れるとカウント、最後の相手が離れると中止 ----
public class Question133_Collision : ClearChecker { public Question133_Collision() : base("ObjectEnter", "ObjectExit") {} }
public class Question138_Collision : ClearChecker { public Question138_Collision() : base("ObjectEnter", "ObjectExit") {} }
public class Question160_Collision : ClearChecker { public Question160_Collision() : base("ObjectEnter", "ObjectExit") {} }
/// <summary>
/// The helper does not filter by contact kind: trigger and collision callbacks feed the same
/// tracking, so these names only choose which problem functions are called.
/// </summary>
public class Question141_Collision : ClearChecker { public Question141_Collision() : base("TriggerEnter", "TriggerExit") {} }		// check_area
public class Question156_Collision : ClearChecker { public Question156_Collision() : base("TriggerEnter", "TriggerExit") {} }		// check_area
public class Question180_Collision : ClearChecker { public Question180_Collision() : base("TriggerEnter", "TriggerExit") {} }		// clear_target
public class Question181_Collision : ClearChecker { public Question181_Collision() : base("ColliderEnter", "ColliderExit") {} }	// clear_target
public class Question183_Collision : ClearChecker { public Question183_Collision() : base("EnterHero", "ExitHero") {} }			// プレハブの足場(主人公 check_target が乗る)
public class Question194_Collision : ClearChecker { public Question194_Collision() : base("CountStart", "CoundEnd") {} }			// clear_target

/// <summary>
/// check_target(ボール)が clear_target から出て、離れたままなら OutBall(問題はすべて出たらカウント)
/// </summary>
public class Question151_Collision : QuestionCollision
{
	/// <summary>
	/// Latches true on an exit that leaves no partner. Only Reset clears it, and OutBall also needs
	/// the ball to be outside at this moment.
	/// </summary>
	private bool m_Out;

	public bool OutBall { get { return m_Out && !IsTouching; } }

	/// <summary>
	/// Runs after the leaving collider has been removed from tracking, so IsTouching already counts
	/// only the remaining partners.
	/// </summary>
	protected override void OnPartnerExit( GameObject _partner )
	{
		if( !IsTouching ){ m_Out = true; }
	}

	public override void Reset()
	{
		// Base first, so IsHit is cleared together with the latch.
		base.Reset();
		m_Out = false;
	}
}

/// <summary>
/// プレハブの "collider"(足場の上のゴール)に付く: ボール(check_target)が二つ入ったら GameClear()
/// </summary>
public class Question162_Collision : Question161_Collision
{
	/// <summary>
	/// Compared with PartnerCount on each entry, which already includes the entering ball. With two
	/// balls, the first sees 1 and does nothing; the second sees 2 and calls GameClear with itself.
	/// A third ball entering while two remain calls it again.
	/// </summary>
	private const int BALL_COUNT = 2;

	/// <summary>
	/// Only check_target balls count, whatever tag the goal object carries.
	/// </summary>
	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_TARGET }; } }

	/// <summary>
	/// Base is not called, so the inherited entry behaviour is replaced.
	/// </summary>
	protected override void OnPartnerEnter( GameObject _partner )
	{
		if( PartnerCount >= BALL_COUNT ){
			Call("GameClear", _partner);
		}
	}
}
public class Question164_Collision : Question162_Collision {}

/// <summary>
/// プレハブのゴール(clear_target)に付く: ボール(check_target)が入っている間 hasBall(問題はすべてのゴールに入ったらクリア)
/// </summary>
public class Question166_Collision : QuestionCollision
{
	public bool hasBall { get { return IsTouching; } }
}

/// <summary>
/// プレハブの謎の球体に付く: 触れたボール(既定: check_target)を消して、残りの数を RenewBallCount(数) で知らせる。
/// 問題のリセットで消したボールを戻す
/// </summary>
public class Question169_Collision : QuestionCollision
{
	/// <summary>
	/// Balls hidden by this helper, kept so Reset can show them again. A shown ball that comes back
	/// in is added again.
	/// </summary>
	private readonly List<GameObject> m_Balls = new List<GameObject>();

	protected override void OnPartnerEnter( GameObject _ball )
	{
		m_Balls.Add(_ball);
		// FindGameObjectsWithTag returns only active objects, so after deactivation the count is
		// the number of balls still in play. For example, with three balls and one swallowed, 2 is
		// passed.
		_ball.SetActive(false);
		Call("RenewBallCount", GameObject.FindGameObjectsWithTag(_ball.tag).Length);
	}

	public override void Reset()
	{
		base.Reset();
		// With nothing swallowed there is nothing to restore and no count is sent.
		if( m_Balls.Count == 0 ){ return; }
		// The restored count uses the tag of the first stored ball.
		string _tag = m_Balls[0].tag;
		foreach( GameObject _ball in m_Balls ){
			// Destroyed balls compare equal to null in Unity and are skipped.
			if( _ball != null ){ _ball.SetActive(true); }
		}
		m_Balls.Clear();
		// Counted after reactivation, so the problem receives the restored total.
		Call("RenewBallCount", GameObject.FindGameObjectsWithTag(_tag).Length);
	}
}

/// <summary>
/// プレハブのボール(check_target)に付く: field_bottom に触れている間 isLannding、field_right に触れたら setClearFlag()
/// (問題はボールがすべて着地していて右の壁に触れていればクリア)
/// </summary>
public class Question170_Collision : Question161_Collision
{
	/// <summary>
	/// True while any current partner is tagged field_bottom; contact with field_right does not
	/// affect it.
	/// </summary>
	public bool isLannding { get { return HasPartnerTag(TagManager.FIELD_BOTTOM); } }

	protected override string[] PartnerTags { get { return new string[]{ TagManager.FIELD_BOTTOM, TagManager.FIELD_RIGHT }; } }

	protected override void OnPartnerEnter( GameObject _partner )
	{
		// Every new contact with a field_right object calls setClearFlag again, including contacts
		// after Reset.
		if( _partner.CompareTag(TagManager.FIELD_RIGHT) ){
			Call("setClearFlag");
		}
	}
}

/// <summary>
/// check_area(赤枠): 入った check_target を指定色に塗り、すべて塗ったら GameClear()(数え方は Question70 と同じ)。
/// Reset() で塗った記録を消す(色は問題が白に戻す)
/// </summary>
public class Question174_Collision : Question70_Collision
{
	protected override void OnPartnerEnter( GameObject _partner )
	{
		// The target is coloured before the inherited entry handling runs. Targets without a
		// SpriteRenderer are passed on uncoloured.
		SpriteRenderer _renderer = _partner.GetComponent<SpriteRenderer>();
		if( _renderer != null ){ _renderer.color = CLEAR_COLOR; }
		base.OnPartnerEnter(_partner);
	}
}

/// <summary>
/// check_target(色つきのパーツ)に、ほかのパーツ以外(ボールなど)が触れたら塗られて IsActive でなくなる
/// (問題はすべて塗られたらクリア)
/// </summary>
public class Question184_Collision : QuestionCollision
{
	/// <summary>
	/// Turns false at the first partner contact and stays false after the object moves away, until
	/// Reset.
	/// </summary>
	public bool IsActive { get { return !IsHit(); } }

	/// <summary>
	/// Overriding IsPartner bypasses PartnerTags and PartnerNames. Any object not tagged
	/// check_target counts, including field objects and, through FindPartner, the rigidbody object
	/// of a touching collider.
	/// </summary>
	protected override bool IsPartner( GameObject _object )
	{
		return !_object.CompareTag(TagManager.CHECK_TARGET);
	}
}

/// <summary>
/// clear_target(ゴール): check_target が入ったら GameClear(相手)(カウント開始)、
/// ほかのボール(quest_item)が入ったら GameOver(相手)(クリアできなくなる)
/// </summary>
public class Question185_Collision : QuestionCollision
{
	/// <summary>
	/// Both tags must be listed so that quest_item contacts reach OnPartnerEnter. A ball with
	/// neither tag is ignored.
	/// </summary>
	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_TARGET, TagManager.QUEST_ITEM }; } }

	protected override void OnPartnerEnter( GameObject _partner )
	{
		// Each newly touching ball makes one call, so if a check_target and a quest_item both
		// arrive, the problem receives GameClear and GameOver in entry order.
		Call(_partner.CompareTag(TagManager.CHECK_TARGET) ? "GameClear" : "GameOver", _partner);
	}
}

/// <summary>
/// プレハブの当たりエリアに付く: ボール(check_target)が触れたら一度だけ HitBall(自分)(問題は二つ当たったらクリア)。
/// ResetObject() で戻す
/// </summary>
public class Question186_Collision : QuestionCollision
{
	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_TARGET }; } }

	/// <summary>
	/// Runs once per Reset, before OnPartnerEnter, so a second ball touching the same area does not
	/// call HitBall again. The helper passes itself so the problem can tell the areas apart.
	/// </summary>
	protected override void OnFirstHit( GameObject _partner )
	{
		Call("HitBall", this);
	}

	/// <summary>
	/// Runs the same Reset as the registered reset delegate, clearing IsHit so that the next
	/// contact fires OnFirstHit again.
	/// </summary>
	public void ResetObject()
	{
		Reset();
	}
}

/// <summary>
/// プレハブのボール(check_target)に付く: clear_target(ゴール)に入ったら一度だけ BallIn()(問題は三つ入ったらクリア)
/// </summary>
public class Question187_Collision : QuestionCollision
{
	/// <summary>
	/// Default tags apply, so on a check_target ball the first clear_target contact calls BallIn.
	/// Entering further goals before Reset does nothing.
	/// </summary>
	protected override void OnFirstHit( GameObject _partner )
	{
		Call("BallIn");
	}
}

/// <summary>
/// プレハブのゴール(clear_target)に付く: 入ったボール(check_target)ごとに一度 BallIn(ボール)(問題は二つ入ったらクリア)
/// </summary>
public class Question190_Collision : Question161_Collision
{
	/// <summary>
	/// Remembers balls already reported, so a ball that bounces out and back in is not reported
	/// twice. The partner set alone forgets a ball once it exits.
	/// </summary>
	private readonly List<GameObject> m_Balls = new List<GameObject>();

	protected override void OnPartnerEnter( GameObject _partner )
	{
		if( m_Balls.Contains(_partner) ){ return; }
		m_Balls.Add(_partner);
		Call("BallIn", _partner);
	}

	public override void Reset()
	{
		base.Reset();
		m_Balls.Clear();
	}
}

/// <summary>
/// プレハブの check_target に付く: field_bottom に触れると SetLandingFlag(true)、離れると SetLandingFlag(false)
/// (問題は逆さまで着地している間カウント)
/// </summary>
public class Question192_Collision : QuestionCollision
{
	/// <summary>
	/// Only floor contacts are tracked, so other objects touching the target are ignored.
	/// </summary>
	protected override string[] PartnerTags { get { return new string[]{ TagManager.FIELD_BOTTOM }; } }

	protected override void OnPartnerEnter( GameObject _partner )
	{
		// Sent for each new floor partner; touching two floor objects sends true twice.
		Call("SetLandingFlag", true);
	}

	protected override void OnPartnerExit( GameObject _partner )
	{
		// IsTouching is read after removal, so false is sent only when no floor object remains in
		// contact.
		if( !IsTouching ){ Call("SetLandingFlag", false); }
	}
}

/// <summary>
/// Question197 は問題が check_target の回転を見て判定するので、接触では何もしない
/// </summary>
public class Question197_Collision : QuestionCollision {}

/// <summary>
/// プレハブのカップ(clear_target)に付く: field_bottom に触れている間 isLandding、ボール(check_target)が入っている間 hasBall
/// </summary>
public class Question199_Collision : Question161_Collision
{
	/// <summary>
	/// Both flags read the current partner set, so they can be true together, and each drops back
	/// as soon as its matching contact ends.
	/// </summary>
	public bool isLandding { get { return HasPartnerTag(TagManager.FIELD_BOTTOM); } }
	public bool hasBall { get { return HasPartnerTag(TagManager.CHECK_TARGET); } }

	protected override string[] PartnerTags { get { return new string[]{ TagManager.FIELD_BOTTOM, TagManager.CHECK_TARGET }; } }

	/// <summary>
	/// The empty body keeps the inherited entry behaviour from running; this helper only exposes
	/// the two flags.
	/// </summary>
	protected override void OnPartnerEnter( GameObject _partner ) {}
}
