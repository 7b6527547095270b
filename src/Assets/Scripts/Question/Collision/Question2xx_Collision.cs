/*
 * Binds problem numbers 200 to 260 to collision helpers. Many are empty subclasses of
 * ClearChecker, Question161_Collision or LinkChecker, and the rest override partner tags or
 * contact hooks to forward events to the problem by name through Call. Several helpers choose
 * their partner tags from their own tag, so one class can sit on two kinds of object with
 * different roles. Group judgements (Question250, Question255 and the LinkChecker parts) find
 * every live instance of their own class and read their current partner sets at the entry or exit
 * that triggered them. Lists of reported objects are cleared in Reset.
 */
using UnityEngine;
using System.Collections.Generic;

// 問題 200〜260 の当たり判定補助。付け先は問題の Start(または問題のプレハブ)、判定相手は既定で
// check_target → clear_target、clear_target / check_area → check_target(QuestionCollision 参照)

// ---- 判定相手に触れたら GameClear(相手)(問題に無ければ GameClear()) ----
public class Question201_Collision : ClearChecker {}
public class Question203_Collision : ClearChecker {}
public class Question209_Collision : ClearChecker {}	// clear_target
public class Question210_Collision : ClearChecker {}	// clear_target
public class Question216_Collision : ClearChecker {}
public class Question219_Collision : ClearChecker {}	// clear_target
public class Question220_Collision : ClearChecker {}
public class Question222_Collision : ClearChecker {}
public class Question224_Collision : ClearChecker {}
public class Question225_Collision : ClearChecker {}	// clear_target
public class Question226_Collision : ClearChecker {}	// clear_target
public class Question229_Collision : ClearChecker {}
public class Question233_Collision : ClearChecker {}
public class Question234_Collision : ClearChecker {}
public class Question235_Collision : ClearChecker {}
public class Question236_Collision : ClearChecker {}
public class Question237_Collision : ClearChecker {}	// clear_target
/// <summary>
/// When both objects carry this helper, each uses its own tag to pick the other side, so one
/// contact can call GameClear twice, once from each object.
/// </summary>
public class Question241_Collision : ClearChecker {}	// check_target と clear_target の両方
public class Question245_Collision : ClearChecker {}	// check_target と clear_target の両方
public class Question254_Collision : ClearChecker {}	// clear_target
public class Question259_Collision : ClearChecker {}	// clear_target
public class Question260_Collision : ClearChecker {}	// clear_target

/// <summary>clear_target と joint0 / joint1 に付く: clear_target に joint0 か joint1 が触れたらクリア</summary>
public class Question248_Collision : ClearChecker
{
	protected override string[] PartnerTags
	{
		// On the clear_target the tag list is empty rather than null, so IsPartner falls through
		// to the name check. An empty list together with null names would accept nothing, while
		// null with null would accept everything.
		get { return CompareTag(TagManager.CLEAR_TARGET) ? new string[0] : new string[]{ TagManager.CLEAR_TARGET }; }
	}

	protected override string[] PartnerNames
	{
		// Names are compared exactly, so a renamed joint no longer counts. On a joint the names
		// are null and the clear_target tag decides.
		get { return CompareTag(TagManager.CLEAR_TARGET) ? new string[]{ "joint0", "joint1" } : null; }
	}
}

// ---- Question161 系: 同じ種類の補助すべてが判定相手に触れたら GameClear(相手) ----
public class Question200_Collision : Question161_Collision {}	// clear_target
public class Question204_Collision : Question161_Collision {}	// プレハブ
public class Question206_Collision : Question161_Collision {}
public class Question211_Collision : Question161_Collision {}	// プレハブ
public class Question214_Collision : Question161_Collision {}	// プレハブ
public class Question217_Collision : Question161_Collision {}	// プレハブ

// ---- 判定相手に触れるとカウント、最後の相手が離れると中止 ----
public class Question221_Collision : ClearChecker { public Question221_Collision() : base("StartCount", "QuitCount") {} }
public class Question228_Collision : ClearChecker { public Question228_Collision() : base("StartCount", "QuitCount") {} }
public class Question244_Collision : ClearChecker { public Question244_Collision() : base("StartCount", "QuitCount") {} }
public class Question249_Collision : ClearChecker { public Question249_Collision() : base("StartCount", "QuitCount") {} }	// clear_target
public class Question252_Collision : ClearChecker { public Question252_Collision() : base("StartCount", "QuitCount") {} }	// clear_target
public class Question257_Collision : ClearChecker { public Question257_Collision() : base("StartCount", "QuitCount") {} }	// clear_target
public class Question208_Collision : ClearChecker { public Question208_Collision() : base("BallIn", "BallOut") {} }			// clear_target
public class Question223_Collision : ClearChecker { public Question223_Collision() : base("CheckIn", "CheckOut") {} }		// プレハブ
public class Question231_Collision : ClearChecker { public Question231_Collision() : base("CheckIn", "CheckOut") {} }		// プレハブ
public class Question232_Collision : ClearChecker { public Question232_Collision() : base("CountStart", "CoundEnd") {} }		// clear_target

/// <summary>check_target(ボール)が clear_target から出たら BallOut()(カウント)、入ったら BallIn()(中止)</summary>
public class Question230_Collision : ClearChecker { public Question230_Collision() : base("BallIn", "BallOut") {} }

// ---- 部品をつなぐ: はじめ(quest_item)からゴール(clear_target)まで触れ合う部品でつながっている間カウント ----
public class Question207_Collision : LinkChecker {}
public class Question212_Collision : LinkChecker {}

/// <summary>
/// プレハブの部品とゴール(clear_target)に付く: ゴールに部品が触れている間 GameClear(部品)
/// (問題は部品がはじめ(quest_item)とつながっていればクリア)
/// </summary>
public class Question202_Collision : LinkChecker
{
	/// <summary>
	/// Only the reporting hooks are added; the LinkChecker id and IsConnect still apply to every
	/// part.
	/// </summary>
	protected override void OnPartnerEnter( GameObject _partner ) { Report(_partner); }
	/// <summary>
	/// Reporting on stay repeats GameClear every physics frame while a part touches the goal.
	/// </summary>
	protected override void OnPartnerStay( GameObject _partner ) { Report(_partner); }

	private void Report( GameObject _partner )
	{
		// The parts carry the same class, so this check keeps them from reporting; only the goal's
		// helper reports.
		if( !CompareTag(TagManager.CLEAR_TARGET) ){ return; }
		// The touching object may be a child of a part, so the search walks up its parents for a
		// Question202_Collision. Non-part objects such as walls give null and are ignored.
		QuestionCollision _part = FindSameKindOn(_partner);
		if( _part != null ){
			Call("GameClear", _part.gameObject);
		}
	}
}

/// <summary>Question205(Question161 系)の部品。LinkChecker と同じ</summary>
public class Question205_Collision : Question161_Collision
{
	protected override void Awake()
	{
		// Base Awake runs first; then each part gets a distinct id from its instance ID.
		base.Awake();
		id = GetInstanceID();
	}

	/// <summary>
	/// ANY makes every outside contact a partner, so walls and other field objects also appear in
	/// the partner sets that IsLinked reads.
	/// </summary>
	protected override string[] PartnerTags { get { return ANY; } }

	protected override void OnPartnerEnter( GameObject _partner ) {}

	public bool IsConnect( int _id )
	{
		// Searches from this part over touching parts of the same class. The result is true once
		// quest_item and clear_target have both been seen, either on a visited part or on any of
		// its partners.
		return IsLinked(TagManager.QUEST_ITEM, TagManager.CLEAR_TARGET);
	}
}

/// <summary>
/// Question215: カップ(clear_target、プレハブ)は field_bottom に触れている間 isLandding、
/// ボール(check_target、問題が付ける)は clear_target に触れている間 isInCup
/// </summary>
public class Question215_Collision : Question161_Collision
{
	public bool isLandding { get { return HasPartnerTag(TagManager.FIELD_BOTTOM); } }
	public bool isInCup { get { return HasPartnerTag(TagManager.CLEAR_TARGET); } }

	protected override string[] PartnerTags
	{
		// The tag decides the role: a clear_target cup tracks the floor, and anything else, such
		// as the ball, tracks clear_target. As a result, isLandding on the ball and isInCup on the
		// cup stay false.
		get { return new string[]{ CompareTag(TagManager.CLEAR_TARGET) ? TagManager.FIELD_BOTTOM : TagManager.CLEAR_TARGET }; }
	}

	protected override void OnPartnerEnter( GameObject _partner ) {}
}

/// <summary>
/// プレハブのモアイ(left_check_target / right_check_target)に付く: 自分の側の壁(field_left / field_right)に触れたら一度だけ
/// SetClearCount(壁の SpriteRenderer)(問題は二つとも触れたらクリア)。Reset() で戻す
/// </summary>
public class Question218_Collision : Question161_Collision
{
	protected override string[] PartnerTags
	{
		// Any object not tagged right_check_target falls back to field_left.
		get { return new string[]{ CompareTag("right_check_target") ? TagManager.FIELD_RIGHT : TagManager.FIELD_LEFT }; }
	}

	protected override void OnFirstHit( GameObject _partner )
	{
		// Runs once per Reset, so touching the wall again sends nothing. The renderer passed is
		// null if the wall has none.
		Call("SetClearCount", _partner.GetComponent<SpriteRenderer>());
	}

	protected override void OnPartnerEnter( GameObject _partner ) {}
}

/// <summary>clear_target: 触れたボール(check_target)ごとに CountUp(ボールの番号)(問題はすべて触れたらクリア)</summary>
public class Question227_Collision : QuestionCollision
{
	protected override void OnPartnerEnter( GameObject _partner )
	{
		// Instance IDs stand for the balls, so the same ball entering again sends the same number
		// again.
		Call("CountUp", _partner.GetInstanceID());
	}
}

/// <summary>
/// check_target: 的(clear_target)に触れたら的ごとに一度 OnHitTarget(的の SpriteRenderer)(問題は四つ当てたらクリア)。Reset() で戻す
/// </summary>
public class Question238_Collision : QuestionCollision
{
	/// <summary>
	/// Targets already reported since the last Reset.
	/// </summary>
	private readonly List<GameObject> m_Hits = new List<GameObject>();

	protected override void OnPartnerEnter( GameObject _partner )
	{
		if( m_Hits.Contains(_partner) ){ return; }
		m_Hits.Add(_partner);
		Call("OnHitTarget", _partner.GetComponent<SpriteRenderer>());
	}

	public override void Reset()
	{
		base.Reset();
		m_Hits.Clear();
	}
}

/// <summary>
/// check_target に兎(quest_item)が触れたら GameClear(兎)。兎(quest_item)に付いたものは床(field_bottom)に落ちたら GameOver(兎)
/// </summary>
public class Question239_Collision : QuestionCollision
{
	protected override string[] PartnerTags
	{
		// On the rabbit the partner is the floor; on anything else (the check_target) the partner
		// is the rabbit.
		get { return new string[]{ CompareTag(TagManager.QUEST_ITEM) ? TagManager.FIELD_BOTTOM : TagManager.QUEST_ITEM }; }
	}

	protected override void OnPartnerEnter( GameObject _partner )
	{
		if( CompareTag(TagManager.QUEST_ITEM) ){
			// Passes its own object, the rabbit, not the floor it landed on.
			Call("GameOver", gameObject);
		} else {
			Call("GameClear", _partner);
		}
	}
}

/// <summary>
/// clear_target: check_target(部品)が入ったら CountUp(番号)、出たら ReleaseCount(番号) と CountDown(番号)。
/// 問題は三つとも一度出てから(ReleaseCount)三つとも入っている間カウント
/// </summary>
public class Question242_Collision : QuestionCollision
{
	protected override void OnPartnerEnter( GameObject _partner )
	{
		Call("CountUp", _partner.GetInstanceID());
	}

	protected override void OnPartnerExit( GameObject _partner )
	{
		// Both calls get the same id, ReleaseCount first and then CountDown.
		int _id = _partner.GetInstanceID();
		Call("ReleaseCount", _id);
		Call("CountDown", _id);
	}
}

/// <summary>
/// check_target(ぶら下がった実): 描いた線(draw_root)が触れたら切れて(剛体をつなぐジョイントを外す) isCutted。
/// Reset() でつなぎ直す(問題はすべて切れたらクリア)
/// </summary>
public class Question243_Collision : QuestionCollision
{
	/// <summary>
	/// Joints disabled by this helper, kept so that Reset re-enables exactly these.
	/// </summary>
	private readonly List<Joint2D> m_CutJoints = new List<Joint2D>();

	public bool isCutted { get { return IsHit(); } }

	/// <summary>
	/// Only draw_root objects count, either the touching object itself or its rigidbody's object.
	/// </summary>
	protected override string[] PartnerTags { get { return new string[]{ DRAW_ROOT }; } }

	protected override void OnFirstHit( GameObject _partner )
	{
		Rigidbody2D _body = gameObject.GetRigidbody();
		// Scans every active Joint2D in the scene. A joint is cut if it sits on this object or its
		// rigidbody's object, or if its connectedBody is that rigidbody. This covers joints on the
		// other body that hold this fruit as well as joints on the fruit itself.
		foreach( Joint2D _joint in FindObjectsOfType<Joint2D>() ){
			bool _mine = _joint.gameObject == gameObject || (_body != null && (_joint.gameObject == _body.gameObject || _joint.connectedBody == _body));
			// Joints that are already disabled are skipped, so Reset never enables a joint this
			// helper did not turn off.
			if( _mine && _joint.enabled ){
				_joint.enabled = false;
				m_CutJoints.Add(_joint);
			}
		}
	}

	public override void Reset()
	{
		base.Reset();
		foreach( Joint2D _joint in m_CutJoints ){
			if( _joint != null ){ _joint.enabled = true; }
		}
		m_CutJoints.Clear();
	}
}
public class Question246_Collision : Question243_Collision {}

/// <summary>check_target(番号 id は問題が付ける): clear_target に触れたら Count(id)(問題はすべて数えたらクリア)</summary>
public class Question247_Collision : QuestionCollision
{
	/// <summary>
	/// Set by the problem; if it is not, the default 0 is sent.
	/// </summary>
	public int id;

	protected override void OnPartnerEnter( GameObject _partner )
	{
		// Sent for every new clear_target contact, so entering again repeats the same id.
		Call("Count", id);
	}
}

/// <summary>
/// check_target(部品、id は名前の番号): 番号順に隣どうしがすべて触れ合っている間 StartCount()、外れたら QuitCount()
/// </summary>
public class Question250_Collision : QuestionCollision
{
	public int id;

	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_TARGET }; } }

	protected override void OnPartnerEnter( GameObject _partner ) { Judge(); }
	protected override void OnPartnerExit( GameObject _partner ) { Judge(); }

	private void Judge()
	{
		// Sorted by id so that only neighbours need to touch. For ids 1, 2 and 3, the contacts 1–2
		// and 2–3 are required, but 1–3 is not.
		List<Question250_Collision> _parts = FindSameKind<Question250_Collision>();
		_parts.Sort((a, b) => a.id.CompareTo(b.id));
		// A single part, or none, never counts as linked.
		bool _linked = _parts.Count > 1;
		for( int i = 0; i + 1 < _parts.Count; i++ ){
			// Checks one direction only: part i must list part i+1's object among its current
			// partners.
			if( !_parts[i].HasPartner(_parts[i + 1].gameObject) ){
				_linked = false;
				break;
			}
		}
		// Sent on every partner entry or exit seen by this part, so StartCount or QuitCount can
		// repeat.
		Call(_linked ? "StartCount" : "QuitCount");
	}
}

/// <summary>clear_target: いま入っている check_target の数 Length(問題はすべて入っている間カウント)</summary>
public class Question251_Collision : QuestionCollision
{
	public int Length { get { return PartnerCount; } }
}

/// <summary>
/// check_target: 左右の点(left_clear_target / right_clear_target)と中央(clear_target)を通ると ThroughCheckPoint(タグ)、
/// 出ると ExitCheckPoint(タグ)。最初に通った側と反対の点に着いたら ClearJudge()(三つとも通っていればクリア)
/// </summary>
public class Question253_Collision : QuestionCollision
{
	/// <summary>
	/// The side tag entered first in the current pass. It is null before any side point and right
	/// after a judgement.
	/// </summary>
	private string m_FirstSide;

	protected override string[] PartnerTags
	{
		get { return new string[]{ TagManager.LEFT_CLEAR_TARGET, TagManager.CLEAR_TARGET, TagManager.RIGHT_CLEAR_TARGET }; }
	}

	protected override void OnPartnerEnter( GameObject _partner )
	{
		string _point = _partner.tag;
		Call("ThroughCheckPoint", _point);
		// The centre is reported but leaves the side bookkeeping unchanged.
		if( _point == TagManager.CLEAR_TARGET ){ return; }
		// Trace: enter left sets left; centre is skipped; enter right differs, so the side is
		// cleared and ClearJudge is called. Entering left twice just keeps left.
		if( m_FirstSide != null && m_FirstSide != _point ){
			m_FirstSide = null;
			Call("ClearJudge");
		} else {
			m_FirstSide = _point;
		}
	}

	protected override void OnPartnerExit( GameObject _partner )
	{
		Call("ExitCheckPoint", _partner.tag);
	}

	public override void Reset()
	{
		base.Reset();
		m_FirstSide = null;
	}
}

/// <summary>
/// check_target(部品、名前の番号。100 以上は線が触れるまで動かない部品で id は番号 - 100):
/// 動く部品がすべて同じ id の動かない部品に触れている間 StartCount()、外れたら QuitCount()
/// </summary>
public class Question255_Collision : Question161_Collision
{
	protected override string[] PartnerTags { get { return new string[]{ TagManager.CHECK_TARGET }; } }

	protected override void OnPartnerEnter( GameObject _partner ) { Judge(); }
	protected override void OnPartnerExit( GameObject _partner ) { Judge(); }

	private void Judge()
	{
		List<Question255_Collision> _parts = FindSameKind<Question255_Collision>();
		bool _any = false;
		bool _all = true;
		foreach( Question255_Collision _move in _parts ){
			// Only parts that are not standing still are judged; the standing ones serve as their
			// targets.
			if( _move.isStandStill ){ continue; }
			_any = true;
			bool _fit = false;
			foreach( Question255_Collision _still in _parts ){
				// A moving part fits if a standing part with the same id is among its current
				// partners.
				if( _still.isStandStill && _still.id == _move.id && _move.HasPartner(_still.gameObject) ){
					_fit = true;
				}
			}
			_all &= _fit;
		}
		// With no moving parts _any stays false and QuitCount is sent, so an empty group never
		// starts the count.
		Call(_any && _all ? "StartCount" : "QuitCount");
	}
}

/// <summary>
/// check_target(鰹、指定色): clear_target に触れたら一度だけ白くなって Count()(問題はすべて数えたらクリア)。
/// Reset() で問題の指定色に戻す
/// </summary>
public class Question256_Collision : QuestionCollision
{
	protected override void OnFirstHit( GameObject _partner )
	{
		// Runs on the first contact after Reset only, so later contacts leave the colour and count
		// alone.
		SetColor(Color.white);
		Call("Count");
	}

	public override void Reset()
	{
		base.Reset();
		// If the problem is not a Question256, the colour stays white after Reset.
		Question256 _question = Question as Question256;
		if( _question != null ){
			SetColor(_question.Color);
		}
	}

	private void SetColor( Color _color )
	{
		SpriteRenderer _renderer = GetComponent<SpriteRenderer>();
		if( _renderer != null ){ _renderer.color = _color; }
	}
}
