/*
 * Base for the problem collision helpers. Unity's 2D collision and trigger callbacks are funnelled
 * into one tracker that ignores colliders of this object's hierarchy or rigidbody, maps every
 * other collider to a partner object, and raises partner-level hooks. A partner is entered when
 * its first collider is tracked and exited when its last one leaves, and a per-collider count
 * keeps repeated enters balanced against repeated exits. Subclasses choose partners through
 * PartnerTags, PartnerNames or IsPartner and react in the hooks, usually through Call, which finds
 * a public method on the problem by name via reflection. Start registers Reset with the problem.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

/// <summary>
/// 問題ごとの当たり判定補助(QuestionNNN_Collision)の基底
/// 
/// 付いているオブジェクト(とその剛体のオブジェクト)に届く衝突・トリガーのうち、
/// 判定相手との接触だけを記録して OnPartnerEnter / OnPartnerStay / OnPartnerExit に渡す。
/// 判定相手は PartnerTags / PartnerNames で決める。既定は自分のタグの対になるタグ:
///   check_target → clear_target、それ以外(clear_target, check_area …) → check_target
/// 相手は、当たったコライダーのオブジェクト、次にその剛体のオブジェクトの順に調べる。
/// 自分の剛体のコライダーは数えない。一度でも相手に触れると IsHit() が true(Reset() で戻る)。
/// 問題のリセット(QuestionBase.ResetQuestion)で Reset() が呼ばれる。
/// </summary>
public abstract class QuestionCollision : MonoBehaviour
{
	// ---------------------- << 定数定義 >> --------------------------- //
	protected static readonly string[] ANY = null;								// 判定相手: 自分の剛体以外すべて
	protected static readonly Color CLEAR_COLOR = new Color(1.0f, 0.0f, 1.0f);	// 問題の指定色(QuestionBase.m_Color と同じ)
	protected const string QUEST_MAIN = "quest_main";
	protected const string DRAW_ROOT = "draw_root";

	// ---------------------- << 変数定義 >> --------------------------- //
	private readonly Dictionary<Collider2D, int>		m_ContactCount = new Dictionary<Collider2D, int>();
	/// <summary>
	/// Several colliders can map to the same partner object, which is how a body with many
	/// colliders counts as one partner.
	/// </summary>
	private readonly Dictionary<Collider2D, GameObject>	m_ContactPartner = new Dictionary<Collider2D, GameObject>();
	private bool			m_Hit;
	private QuestionBase	m_Question;

	// ---------------------- << 公開関数 >> --------------------------- //
	/// <summary>
	/// いま判定相手に触れているか
	/// </summary>
	public bool IsTouching { get { return PartnerCount > 0; } }

	/// <summary>
	/// (最後の Reset() から)判定相手に触れたことがあるか
	/// </summary>
	public bool IsHit()
	{
		return m_Hit;
	}

	/// <summary>
	/// 判定の記録を最初に戻す(接触中の相手はそのまま)
	/// </summary>
	public virtual void Reset()
	{
		// Tracking is left alone, so a partner that is still touching after Reset does not raise
		// OnFirstHit or OnPartnerEnter until it leaves and returns.
		m_Hit = false;
	}

	// ---------------------- << 継承関数 >> --------------------------- //
	protected virtual void Start()
	{
		// If no quest_main problem exists by Start, Reset is never registered and problem resets
		// do not reach this helper.
		QuestionBase _question = Question;
		if( _question != null ){
			_question.RegisterResetDelegate(Reset);
		}
	}

	/// <summary>
	/// 判定相手のタグ(ANY なら PartnerNames も見ずにすべて)
	/// </summary>
	protected virtual string[] PartnerTags
	{
		get {
			if( CompareTag(TagManager.CHECK_TARGET) ){
				return new string[]{ TagManager.CLEAR_TARGET };
			}
			return new string[]{ TagManager.CHECK_TARGET };
		}
	}

	/// <summary>
	/// 判定相手の名前(タグと合わせてどちらかが合えば相手)
	/// </summary>
	protected virtual string[] PartnerNames { get { return null; } }

	protected virtual bool IsPartner( GameObject _object )
	{
		string[] _tags = PartnerTags;
		string[] _names = PartnerNames;
		if( _tags == null && _names == null ){ return true; }
		if( _tags != null && Array.IndexOf(_tags, _object.tag) >= 0 ){ return true; }
		if( _names != null && Array.IndexOf(_names, _object.name) >= 0 ){ return true; }
		return false;
	}

	/// <summary>相手が判定相手かに関係なく、接触が始まったとき</summary>
	protected virtual void OnContactEnter( Collider2D _other ) {}
	/// <summary>(最後の Reset() から)初めて判定相手に触れたとき(OnPartnerEnter の前に一度)</summary>
	protected virtual void OnFirstHit( GameObject _partner ) {}
	/// <summary>判定相手と触れ始めたとき(相手ごとに一度)</summary>
	protected virtual void OnPartnerEnter( GameObject _partner ) {}
	/// <summary>判定相手と触れている間(毎フレーム)</summary>
	protected virtual void OnPartnerStay( GameObject _partner ) {}
	/// <summary>判定相手が離れたとき(その相手のコライダーがすべて離れたとき)</summary>
	protected virtual void OnPartnerExit( GameObject _partner ) {}

	// ---------------------- << 内部向け関数 >> --------------------------- //
	/// <summary>
	/// 問題(quest_main の QuestionBase)
	/// </summary>
	protected QuestionBase Question
	{
		get {
			// The result is cached once found; while no quest_main object exists, each access
			// searches again.
			if( m_Question == null ){
				GameObject _main = GameObject.FindGameObjectWithTag(QUEST_MAIN);
				if( _main != null ){
					m_Question = _main.GetComponent<QuestionBase>();
				}
			}
			return m_Question;
		}
	}

	/// <summary>
	/// 問題の公開関数を名前で呼ぶ。引数を受け取れる関数があればそれを、無ければ引数なしの関数を呼ぶ。
	/// 派生した問題で隠した関数(new)はそちらを呼ぶ。
	/// </summary>
	protected bool Call( string _function, object _arg = null )
	{
		QuestionBase _question = Question;
		if( _question == null ){ return false; }

		MethodInfo _method = FindFunction(_question.GetType(), _function, _arg);
		if( _method == null ){
			Debug.LogError(GetType().Name + ": " + _question.GetType().Name + "." + _function + " がありません");
			return false;
		}
		try {
			// When the method takes one parameter, FindFunction has already checked that _arg is
			// non-null and fits its type.
			_method.Invoke(_question, _method.GetParameters().Length == 0 ? null : new object[]{ _arg });
		} catch( TargetInvocationException _e ){
			// Rethrows the inner exception with its original stack trace, so an error inside the
			// problem surfaces as its own type rather than as a reflection wrapper.
			ExceptionDispatchInfo.Capture(_e.InnerException ?? _e).Throw();
		}
		return true;
	}

	private static MethodInfo FindFunction( Type _type, string _function, object _arg )
	{
		// Walks from the problem's own type up toward MonoBehaviour, so a method hidden with new
		// on a derived problem is found before the base one.
		for( Type _t = _type; _t != null && _t != typeof(MonoBehaviour); _t = _t.BaseType ){
			MethodInfo _noArg = null;
			foreach( MethodInfo _m in _t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly) ){
				if( _m.Name != _function ){ continue; }
				ParameterInfo[] _params = _m.GetParameters();
				// A fitting one-parameter method is returned at once, so GameClear(GameObject)
				// beats GameClear() on the same level. With a null _arg, only the parameterless
				// form can match.
				if( _params.Length == 1 && _arg != null && _params[0].ParameterType.IsInstanceOfType(_arg) ){ return _m; }
				if( _params.Length == 0 ){ _noArg = _m; }
			}
			// A parameterless method on a lower level wins over one-parameter methods higher up.
			// For example, a derived GameClear() is used even if the base declares
			// GameClear(GameObject).
			if( _noArg != null ){ return _noArg; }
		}
		return null;
	}

	/// <summary>
	/// いま触れている判定相手(重複なし)
	/// </summary>
	protected List<GameObject> Partners
	{
		get {
			List<GameObject> _list = new List<GameObject>();
			// Destroyed partners compare equal to null and are dropped, so they leave the counts
			// without any exit hook.
			foreach( GameObject _partner in m_ContactPartner.Values ){
				if( _partner != null && !_list.Contains(_partner) ){
					_list.Add(_partner);
				}
			}
			return _list;
		}
	}

	protected int PartnerCount { get { return Partners.Count; } }

	protected bool HasPartner( GameObject _object )
	{
		return Partners.Contains(_object);
	}

	/// <summary>
	/// 指定タグの判定相手に触れているか
	/// </summary>
	protected bool HasPartnerTag( string _tag )
	{
		return CountPartnerTag(_tag) > 0;
	}

	protected int CountPartnerTag( string _tag )
	{
		int _count = 0;
		foreach( GameObject _partner in Partners ){
			if( _partner.CompareTag(_tag) ){ _count++; }
		}
		return _count;
	}

	/// <summary>
	/// 同じ種類(同じクラス)の判定補助すべて
	/// </summary>
	protected List<T> FindSameKind<T>() where T : QuestionCollision
	{
		List<T> _list = new List<T>();
		// Subclasses of the caller's class are left out by the exact type check, so a derived
		// helper never joins its base class's group.
		foreach( T _c in FindObjectsOfType<T>() ){
			if( _c.GetType() == GetType() ){ _list.Add(_c); }
		}
		return _list;
	}

	/// <summary>
	/// 相手のオブジェクトか、その親に付いている同じ種類の判定補助
	/// </summary>
	protected QuestionCollision FindSameKindOn( GameObject _object )
	{
		// Starts at the object itself and climbs through its parents, so a helper on a parent
		// stands for colliders on its children.
		for( Transform _t = _object.transform; _t != null; _t = _t.parent ){
			QuestionCollision _c = _t.GetComponent(GetType()) as QuestionCollision;
			if( _c != null ){ return _c; }
		}
		return null;
	}

	/// <summary>
	/// 触れている同じ種類の判定補助をたどって、指定タグすべてに届くか(自分・たどった先・その接触相手のタグ)
	/// </summary>
	protected bool IsLinked( params string[] _tags )
	{
		// _rest holds the tags not yet seen. Trace: part A touches the start (quest_item) and part
		// B, and B touches the goal (clear_target); A removes quest_item and queues B, then B
		// removes clear_target, giving true.
		List<string> _rest = new List<string>(_tags);
		List<QuestionCollision> _visited = new List<QuestionCollision>();
		Queue<QuestionCollision> _queue = new Queue<QuestionCollision>();
		_queue.Enqueue(this);
		_visited.Add(this);
		// Stops early once every tag has been seen, or when no unvisited touching helper is left.
		while( _queue.Count > 0 && _rest.Count > 0 ){
			QuestionCollision _c = _queue.Dequeue();
			_rest.Remove(_c.tag);
			foreach( GameObject _partner in _c.Partners ){
				_rest.Remove(_partner.tag);
				QuestionCollision _next = FindSameKindOn(_partner);
				if( _next != null && !_visited.Contains(_next) ){
					_visited.Add(_next);
					_queue.Enqueue(_next);
				}
			}
		}
		return _rest.Count == 0;
	}

	// ---------------------- << 接触 >> --------------------------- //
	void OnCollisionEnter2D( Collision2D _collision ) { ContactEnter(_collision.collider); }
	void OnCollisionStay2D( Collision2D _collision ) { ContactStay(_collision.collider); }
	void OnCollisionExit2D( Collision2D _collision ) { ContactExit(_collision.collider); }
	void OnTriggerEnter2D( Collider2D _other ) { ContactEnter(_other); }
	void OnTriggerStay2D( Collider2D _other ) { ContactStay(_other); }
	void OnTriggerExit2D( Collider2D _other ) { ContactExit(_other); }

	private void ContactEnter( Collider2D _other )
	{
		// Own colliders are dropped before OnContactEnter, so that hook sees only outside
		// colliders, whether partners or not.
		if( IsOwn(_other) ){ return; }
		OnContactEnter(_other);
		Track(_other);
	}

	private void ContactStay( Collider2D _other )
	{
		if( IsOwn(_other) ){ return; }
		GameObject _partner;
		if( m_ContactPartner.TryGetValue(_other, out _partner) ){
			if( _partner != null ){ OnPartnerStay(_partner); }
		} else {
			// 判定補助が付く前から触れていた相手
			Track(_other);
		}
	}

	private void ContactExit( Collider2D _other )
	{
		int _count;
		// Exits from colliders that were never tracked, such as non-partners or own colliders, are
		// ignored.
		if( _other == null || !m_ContactCount.TryGetValue(_other, out _count) ){ return; }
		GameObject _partner = m_ContactPartner[_other];
		// Another enter on the same collider is still open, so the partner stays.
		if( _count > 1 ){
			m_ContactCount[_other] = _count - 1;
			return;
		}
		m_ContactCount.Remove(_other);
		m_ContactPartner.Remove(_other);
		// The exit hook fires only when no other tracked collider maps to the same partner.
		if( _partner != null && !m_ContactPartner.ContainsValue(_partner) ){
			OnPartnerExit(_partner);
		}
	}

	private void Track( Collider2D _other )
	{
		GameObject _partner = FindPartner(_other);
		if( _partner == null ){ return; }
		// Checked before recording, so a partner counts as new only if none of its colliders was
		// already tracked.
		bool _isNew = !m_ContactPartner.ContainsValue(_partner);
		int _count;
		m_ContactCount.TryGetValue(_other, out _count);
		m_ContactCount[_other] = _count + 1;
		m_ContactPartner[_other] = _partner;
		if( _isNew ){
			bool _isFirst = !m_Hit;
			m_Hit = true;
			// OnFirstHit is raised before OnPartnerEnter, and only while IsHit was false.
			if( _isFirst ){ OnFirstHit(_partner); }
			OnPartnerEnter(_partner);
		}
	}

	private GameObject FindPartner( Collider2D _other )
	{
		GameObject _object = _other.gameObject;
		// The collider's own object is tried first. Its rigidbody's object is tried only when it
		// differs, so a child collider of a tagged body counts as that body.
		if( IsPartner(_object) ){ return _object; }
		Rigidbody2D _body = _other.attachedRigidbody;
		if( _body != null && _body.gameObject != _object && IsPartner(_body.gameObject) ){ return _body.gameObject; }
		return null;
	}

	private bool IsOwn( Collider2D _other )
	{
		if( _other == null ){ return true; }
		// IsChildOf also matches this transform itself, so colliders on this object and its
		// children are excluded.
		if( _other.transform.IsChildOf(transform) ){ return true; }
		Rigidbody2D _body = gameObject.GetRigidbody();
		return _body != null && _other.attachedRigidbody == _body;
	}
}

/// <summary>
/// 判定相手と触れたら、問題の関数を名前で呼ぶ判定補助(ClearChecker)
/// 
/// 既定は GameClear(相手)(問題に無ければ QuestionBase.GameClear())。
/// 離れたときの関数を指定すると、最後の判定相手が離れたときに呼ぶ。
/// _callOnStay なら、触れている間は毎フレーム触れたときの関数を呼ぶ。
/// </summary>
public class ClearChecker : QuestionCollision
{
	private readonly string	m_EnterFunction;
	private readonly string	m_ExitFunction;
	private readonly bool	m_CallOnStay;

	/// <summary>
	/// GameClear on entry, nothing on exit, and no calls during stay.
	/// </summary>
	public ClearChecker() : this("GameClear", null) {}

	protected ClearChecker( string _enter, string _exit, bool _callOnStay = false )
	{
		m_EnterFunction = _enter;
		m_ExitFunction = _exit;
		m_CallOnStay = _callOnStay;
	}

	protected override void OnPartnerEnter( GameObject _partner )
	{
		if( m_EnterFunction != null ){ Call(m_EnterFunction, _partner); }
	}

	protected override void OnPartnerStay( GameObject _partner )
	{
		if( m_CallOnStay && m_EnterFunction != null ){ Call(m_EnterFunction, _partner); }
	}

	protected override void OnPartnerExit( GameObject _partner )
	{
		// OnPartnerExit fires for each partner, and the IsTouching check turns that into a call
		// only when the last partner has left.
		if( m_ExitFunction != null && !IsTouching ){ Call(m_ExitFunction, _partner); }
	}
}

/// <summary>
/// 何かに触れたら当たり(IsHit())になる判定補助。問題が IsHit() を見てクリアを決める
/// </summary>
public class HitChecker : QuestionCollision
{
	protected override string[] PartnerTags { get { return ANY; } }
}

/// <summary>
/// 同じ種類の判定補助すべてが判定相手に触れたことがあれば GameClear()。Reset() は同じ種類すべてを戻す
/// </summary>
public class AllHitChecker : QuestionCollision
{
	protected override void OnPartnerEnter( GameObject _partner )
	{
		// The current helper was marked as hit before this hook, so the last helper in the group
		// to be touched triggers GameClear, and later entries call it again.
		foreach( AllHitChecker _c in FindSameKind<AllHitChecker>() ){
			if( !_c.IsHit() ){ return; }
		}
		Call("GameClear", _partner);
	}

	public override void Reset()
	{
		// Every helper registers its own Reset, so a problem reset clears the whole group once per
		// helper.
		foreach( AllHitChecker _c in FindSameKind<AllHitChecker>() ){
			_c.ResetHit();
		}
		ResetHit();
	}

	private void ResetHit()
	{
		// Calls the base Reset directly, so the overridden Reset is not re-entered.
		base.Reset();
	}
}

/// <summary>
/// 触れ合う部品をつないでいく問題の判定補助(部品それぞれに付く)。
/// 触れ合っている同じ種類の部品をたどって、はじめ(quest_item)とゴール(clear_target)がつながっていれば IsConnect
/// </summary>
public class LinkChecker : QuestionCollision
{
	public int id;

	protected virtual void Awake()
	{
		// Assigned in Awake from the instance ID, so each part's id differs from every other
		// part's.
		id = GetInstanceID();
	}

	protected override string[] PartnerTags { get { return ANY; } }

	/// <summary>
	/// この部品から、はじめ(quest_item)とゴール(clear_target)の両方に届くか
	/// </summary>
	/// <param name="_id">たどり始める部品の id(たどった部品には戻らない)</param>
	public bool IsConnect( int _id )
	{
		// Uses ANY partners, so tags found on walls or other field objects touching a part also
		// count toward the search.
		return IsLinked(TagManager.QUEST_ITEM, TagManager.CLEAR_TARGET);
	}
}
