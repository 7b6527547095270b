/*
 * Declares the per-question collision helpers as thin subclasses. Most derive from ClearChecker
 * and differ only in the pair of method names and the flag they pass to its constructor, or in the
 * PartnerTags they return. The rest derive from QuestionCollision, HitChecker or AllHitChecker and
 * add small hooks. No class here holds state except Question70, which keeps a list of distinct
 * partners. Classes such as Question90, Question96 and Question98 add nothing and reuse their
 * parent's behaviour under a new name.
 */
using UnityEngine;
using System.Collections.Generic;

// 問題 2〜99 の当たり判定補助。付け先は問題の Start(または問題のプレハブ)、判定相手は既定で
// check_target → clear_target、clear_target / check_area → check_target(QuestionCollision 参照)

// ---- 判定相手に触れたら GameClear(相手)(問題に無ければ GameClear()) ----
public class Question2_Collision : ClearChecker {}		// clear_target
public class Question3_Collision : ClearChecker {}		// check_target
public class Question4_Collision : ClearChecker {}		// clear_target
public class Question6_Collision : ClearChecker {}
public class Question7_Collision : ClearChecker {}
public class Question8_Collision : ClearChecker {}		// clear_target
public class Question9_Collision : ClearChecker {}		// check_area
public class Question11_Collision : ClearChecker {}
public class Question14_Collision : ClearChecker {}
public class Question15_Collision : ClearChecker {}
public class Question18_Collision : ClearChecker {}		// clear_target
public class Question19_Collision : ClearChecker {}
public class Question20_Collision : ClearChecker {}
public class Question22_Collision : ClearChecker {}
public class Question23_Collision : ClearChecker {}
public class Question24_Collision : ClearChecker {}		// clear_target
public class Question25_Collision : ClearChecker {}
public class Question26_Collision : ClearChecker {}
public class Question27_Collision : ClearChecker {}
public class Question29_Collision : ClearChecker {}		// clear_target
public class Question30_Collision : ClearChecker {}		// clear_target
public class Question32_Collision : ClearChecker {}		// clear_target
public class Question33_Collision : ClearChecker {}
public class Question34_Collision : ClearChecker {}		// clear_target
public class Question36_Collision : ClearChecker {}
public class Question37_Collision : ClearChecker {}
public class Question38_Collision : ClearChecker {}		// check_area
public class Question44_Collision : ClearChecker {}		// clear_target
public class Question47_Collision : ClearChecker {}
public class Question48_Collision : ClearChecker {}
public class Question49_Collision : ClearChecker {}		// clear_target
public class Question50_Collision : ClearChecker {}		// clear_target
public class Question53_Collision : ClearChecker {}
public class Question57_Collision : ClearChecker {}
public class Question60_Collision : ClearChecker {}
public class Question61_Collision : ClearChecker {}
public class Question62_Collision : ClearChecker {}
public class Question63_Collision : ClearChecker {}
public class Question64_Collision : ClearChecker {}
public class Question66_Collision : ClearChecker {}
public class Question68_Collision : ClearChecker {}		// check_target すべて(どれか一つ)
public class Question69_Collision : ClearChecker {}		// clear_target
public class Question74_Collision : ClearChecker {}
public class Question76_Collision : ClearChecker {}		// check_target すべて(どれか一つ)
public class Question83_Collision : ClearChecker {}		// clear_target
public class Question84_Collision : ClearChecker {}
public class Question85_Collision : ClearChecker {}		// check_target すべて(どれか一つ)
public class Question93_Collision : ClearChecker {}
public class Question94_Collision : ClearChecker {}

/// <summary>ボタン(clear_target)に何かが触れたらクリア</summary>
public class Question77_Collision : ClearChecker
{
	/// <summary>
	/// Returns the base's ANY set instead of the default tags, so any object touching the button
	/// counts.
	/// </summary>
	protected override string[] PartnerTags { get { return ANY; } }
}

/// <summary>clear_target が色を付けた判定エリア(check_area)に触れたらクリア</summary>
public class Question89_Collision : ClearChecker
{
	/// <summary>
	/// A new array is built on each read, and only check_area objects count as partners.
	/// </summary>
	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_AREA }; } }
}
/// <summary>
/// Inherits the check_area partner tag from Question89 unchanged.
/// </summary>
public class Question90_Collision : Question89_Collision {}

// ---- check_target すべてが clear_target に一度ずつ触れたら GameClear() ----
public class Question28_Collision : AllHitChecker {}
public class Question95_Collision : AllHitChecker {}

// ---- 判定相手に触れている間はカウントを止め(ColliderStay)、離れるとカウント(ColliderExit) ----
public class Question5_Collision : ClearChecker { public Question5_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question16_Collision : ClearChecker { public Question16_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question31_Collision : ClearChecker { public Question31_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question35_Collision : ClearChecker { public Question35_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question40_Collision : ClearChecker { public Question40_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question46_Collision : ClearChecker { public Question46_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question54_Collision : ClearChecker { public Question54_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question56_Collision : ClearChecker { public Question56_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question58_Collision : ClearChecker { public Question58_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question65_Collision : ClearChecker { public Question65_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question75_Collision : ClearChecker { public Question75_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question81_Collision : ClearChecker { public Question81_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question82_Collision : ClearChecker { public Question82_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question91_Collision : ClearChecker { public Question91_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question99_Collision : ClearChecker { public Question99_Collision() : base("ColliderStay", "ColliderExit", true) {} }		// プレハブに付く

/// <summary>check_target に何か触れている間はカウントを止め、何も触れなくなるとカウント(「コライダーに何か触れたら」)</summary>
public class Question45_Collision : ClearChecker
{
	/// <summary>
	/// Uses the same arguments as Question5; only the partner tags differ.
	/// </summary>
	public Question45_Collision() : base("ColliderStay", "ColliderExit", true) {}
	/// <summary>
	/// Returns ANY in place of the default partner tags.
	/// </summary>
	protected override string[] PartnerTags { get { return ANY; } }
}

// ---- 判定相手に触れるとカウント、離れると中止 ----
public class Question17_Collision : ClearChecker { public Question17_Collision() : base("TriggerEnter", "TriggerExit") {} }		// clear_target
public class Question55_Collision : ClearChecker { public Question55_Collision() : base("TriggerEnter", "TriggerExit") {} }		// clear_target
/// <summary>
/// Uses the same two-name form with ObjectEnter and ObjectExit.
/// </summary>
public class Question39_Collision : ClearChecker { public Question39_Collision() : base("ObjectEnter", "ObjectExit") {} }
public class Question72_Collision : ClearChecker { public Question72_Collision() : base("ObjectEnter", "ObjectExit") {} }
public class Question73_Collision : ClearChecker { public Question73_Collision() : base("ObjectEnter", "ObjectExit") {} }
/// <summary>
/// Uses the same two-name form with CheckStart and CheckEnd.
/// </summary>
public class Question51_Collision : ClearChecker { public Question51_Collision() : base("CheckStart", "CheckEnd") {} }		// check_area
public class Question52_Collision : ClearChecker { public Question52_Collision() : base("CheckStart", "CheckEnd") {} }		// check_area
public class Question59_Collision : ClearChecker { public Question59_Collision() : base("CheckStart", "CheckEnd") {} }
public class Question67_Collision : ClearChecker { public Question67_Collision() : base("CheckStart", "CheckEnd") {} }

/// <summary>
/// プレハブに付く: 判定相手に触れると ObjectStatus(true)(カウント)、最後の相手が離れると ObjectStatus(false)(中止)
/// </summary>
public class Question97_Collision : QuestionCollision
{
	/// <summary>
	/// Sends true on every partner entry, even when another partner is already touching.
	/// </summary>
	protected override void OnPartnerEnter( GameObject _partner )
	{
		Call("ObjectStatus", true);
	}

	protected override void OnPartnerExit( GameObject _partner )
	{
		// Sends false only when IsTouching is false after this exit, so a partner leaving while
		// IsTouching still holds sends nothing.
		if( !IsTouching ){ Call("ObjectStatus", false); }
	}
}
/// <summary>
/// Reuses Question97's hooks unchanged.
/// </summary>
public class Question98_Collision : Question97_Collision {}

/// <summary>
/// 判定エリア(check_area)に check_target が入っている間はカウントを止め(CheckEnd)、出ていくとカウント(CheckStart)
/// </summary>
public class Question80_Collision : ClearChecker
{
	/// <summary>
	/// Passes the same names as Question51 in reverse order, plus the flag true.
	/// </summary>
	public Question80_Collision() : base("CheckEnd", "CheckStart", true) {}
}

/// <summary>
/// check_target が clear_target に触れている間はカウントを止め(ClearAnimeEnd)、離れるとカウント(ClearAnimeStart)
/// 問題の m_AnimeStart がリセット後と同じになるよう、付いたときに ClearAnimeStart を呼ぶ
/// </summary>
public class Question79_Collision : ClearChecker
{
	public Question79_Collision() : base("ClearAnimeEnd", "ClearAnimeStart", true) {}

	protected override void Start()
	{
		base.Start();
		// Called once at start-up, after base.Start, with no partner involved.
		Call("ClearAnimeStart");
	}
}

/// <summary>
/// clear_target: 色の付いた check_target すべてが一度ずつ触れたら GameClear()。ClearHitInfo() で記録を消す
/// </summary>
public class Question70_Collision : QuestionCollision
{
	/// <summary>
	/// Holds the distinct partners seen since the last ClearHitInfo or Reset; it is readonly, so
	/// only its contents change.
	/// </summary>
	private readonly List<GameObject> m_HitObjects = new List<GameObject>();

	protected override void OnPartnerEnter( GameObject _partner )
	{
		// A partner that enters again is not added twice, so the count tracks distinct objects.
		if( !m_HitObjects.Contains(_partner) ){
			m_HitObjects.Add(_partner);
		}
		// Compares against the active check_target objects found at this moment. Example: with
		// three targets, partners A, B, A, C give counts 1, 2, 2, 3, and C triggers GameClear.
		if( m_HitObjects.Count >= GameObject.FindGameObjectsWithTag(TagManager.CHECK_TARGET).Length ){
			Call("GameClear");
		}
	}

	public void ClearHitInfo()
	{
		// Emptying the list lets the same targets count again.
		m_HitObjects.Clear();
	}

	public override void Reset()
	{
		base.Reset();
		// The base reset runs first, and then the hit list is emptied.
		ClearHitInfo();
	}
}

// ---- check_target が clear_target に触れている間 Stay(問題は一つでも触れていればカウントを止める) ----
public class Question71_Collision : QuestionCollision
{
	/// <summary>
	/// A read-only view of IsTouching that adds no state.
	/// </summary>
	public bool Stay { get { return IsTouching; } }
}
/// <summary>
/// Reuses Question71 unchanged.
/// </summary>
public class Question96_Collision : Question71_Collision {}

// ---- check_target に何かが当たったら IsHit()(問題はすべて当たったらクリア) ----
public class Question78_Collision : HitChecker {}

/// <summary>check_target に何か(ボール)が置かれたら PutBall(問題はすべて置かれたらクリア)</summary>
public class Question92_Collision : HitChecker
{
	/// <summary>
	/// Evaluated on every read, so it reflects IsHit at that moment.
	/// </summary>
	public bool PutBall { get { return IsHit(); } }
}
