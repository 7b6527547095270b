/*
 * Base class for a question's root object, with a fixed order of work. Start looks up the
 * countdown Animator and the TextArea object, resets the countdown and runs the queued start
 * delegates. The first FixedUpdate after Start then records every child transform and Rigidbody2D.
 * ResetQuestion writes those records back, clears m_GameClear and the countdown, then runs the
 * reset delegates. Update copies m_TextPos to the text area only when it has changed, so derived
 * classes move the question text just by assigning m_TextPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 問題の基底クラス
/// 
/// QuestionManagerScriptが問題プレハブのルート(quest_main)に追加する。
/// CheckClear()は毎フレーム呼ばれ、ResetQuestion()はリセットボタンで呼ばれる。
/// 派生クラスは必ずbase.Start()を呼ぶこと。
/// </summary>
public abstract class QuestionBase : MonoBehaviour
{
	// ---------------------- << 定数定義 >> --------------------------- //
	// クリアカウント(画面のカウントダウン)アニメーターのキー
	protected const string INIT_KEY			= "Init";
	protected const string RESET_KEY		= "Reset";
	protected const string END_ANIME_NAME	= "End";

	// タグ
	protected const string TARGET			= TagManager.CHECK_TARGET;
	protected const string TAG_COLLISION	= TagManager.CHECK_TARGET;
	protected const string CHECKER			= TagManager.CHECK_AREA;
	protected const string CLEAR			= TagManager.CLEAR_TARGET;
	protected const string TAG_CLEAR_TARGET	= TagManager.CLEAR_TARGET;

	private const string TEXT_AREA_NAME		= "TextArea";

	// ---------------------- << 変数定義 >> --------------------------- //
	protected bool		m_GameClear;
	/// <summary>
	/// Defaults to magenta (r=1, g=0, b=1).
	/// </summary>
	protected Color		m_Color = new Color(1.0f, 0.0f, 1.0f);	// 指定した色
	protected Animator	m_ClearCountAnime;
	protected Vector3	m_TextPos;

	private Transform	m_TextArea;
	/// <summary>
	/// Last position written to the text area. Update compares it with m_TextPos so it writes
	/// localPosition only after a change.
	/// </summary>
	private Vector3		m_AppliedTextPos;
	/// <summary>
	/// Once true, RegisterStartDelegate runs a delegate immediately instead of queuing it.
	/// </summary>
	private bool		m_Started;
	/// <summary>
	/// Makes FixedUpdate take its snapshot only once. Start sets it back to false.
	/// </summary>
	private bool		m_Logged;
	private readonly List<Action> m_StartDelegates = new List<Action>();
	private readonly List<Action> m_ResetDelegates = new List<Action>();

	// リセット時に戻す物理オブジェクトの状態
	private struct BodyLog
	{
		public Transform transform;
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Vector3 localScale;
		/// <summary>
		/// Null when the object has no Rigidbody2D. The velocity fields then keep their defaults
		/// and are neither read nor restored.
		/// </summary>
		public Rigidbody2D body;
		public Vector2 velocity;
		public float angularVelocity;
		public bool isKinematic;
	}
	private readonly List<BodyLog> m_Logs = new List<BodyLog>();

	public QuestionBase() {}

	// ---------------------- << 継承関数 >> --------------------------- //
	protected virtual void Start()
	{
		m_GameClear = false;

		// When no ClearCountListener is found, m_ClearCountAnime stays null and StartCount,
		// QuitCount and ResetCount only touch the listener's static state. IsCountFinish then
		// always returns false.
		ClearCountListener _listener = FindObjectOfType<ClearCountListener>();
		if( _listener != null ){
			m_ClearCountAnime = _listener.GetComponent<Animator>();
		}
		ResetCount();

		GameObject _textArea = GameObject.Find(TEXT_AREA_NAME);
		if( _textArea != null ){
			m_TextArea = _textArea.transform;
			// Both fields get the same value, so Update leaves the text where the scene placed it
			// until a derived class changes m_TextPos.
			m_TextPos = m_AppliedTextPos = m_TextArea.localPosition;
		}

		// リセット用の物体の状態は、問題のStart(base.Start()の後の設定も)が終わってから保存する(FixedUpdate)
		m_Logs.Clear();
		m_Logged = false;

		m_Started = true;
		// The queue is copied and cleared before the delegates run. A delegate that registers
		// another one makes it run at once, because m_Started is already true, and the list is
		// never changed while it is being enumerated.
		Action[] _delegates = m_StartDelegates.ToArray();
		m_StartDelegates.Clear();
		foreach( Action _d in _delegates ){
			_d();
		}
	}

	// 最初の物理更新の前に、問題内の物体の状態を保存(問題文の位置は m_TextPos と問題のStartが決めるので除く)
	private void FixedUpdate()
	{
		if( m_Logged ){ return; }
		m_Logged = true;
		// Passing true includes inactive children. GetComponentsInChildren also returns the root's
		// own transform, so the root is restored too.
		foreach( Transform _t in gameObject.GetComponentsInChildren<Transform>(true) ){
			// The text area is left out so that resetting does not overwrite the position Update
			// applies from m_TextPos.
			if( _t == m_TextArea ){ continue; }
			BodyLog _log = new BodyLog();
			_log.transform = _t;
			_log.localPosition = _t.localPosition;
			_log.localRotation = _t.localRotation;
			_log.localScale = _t.localScale;
			_log.body = _t.GetComponent<Rigidbody2D>();
			if( _log.body != null ){
				_log.velocity = _log.body.velocity;
				_log.angularVelocity = _log.body.angularVelocity;
				_log.isKinematic = _log.body.isKinematic;
			}
			m_Logs.Add(_log);
		}
	}

	protected virtual void Update()
	{
		if( m_TextArea != null && m_TextPos != m_AppliedTextPos ){
			m_TextArea.localPosition = m_TextPos;
			m_AppliedTextPos = m_TextPos;
		}
	}

	/// <summary>
	/// 問題がクリアされたか
	/// </summary>
	public abstract bool CheckClear();

	/// <summary>
	/// 問題を最初の状態に戻す
	/// </summary>
	public virtual void ResetQuestion()
	{
		foreach( BodyLog _log in m_Logs ){
			// Unity's null check, so objects destroyed since the snapshot are skipped.
			if( _log.transform == null ){ continue; }
			_log.transform.localPosition = _log.localPosition;
			_log.transform.localRotation = _log.localRotation;
			_log.transform.localScale = _log.localScale;
			if( _log.body != null ){
				_log.body.velocity = _log.velocity;
				_log.body.angularVelocity = _log.angularVelocity;
				_log.body.isKinematic = _log.isKinematic;
			}
		}

		m_GameClear = false;
		ResetCount();

		// The list is iterated over a copy, so a delegate may register more delegates. Those run
		// from the next reset on.
		foreach( Action _d in m_ResetDelegates.ToArray() ){
			_d();
		}
	}

	// ---------------------- << 公開関数 >> --------------------------- //
	/// <summary>
	/// リセット時に呼ぶ処理を登録(登録順に呼ばれる)
	/// </summary>
	public void RegisterResetDelegate( Action _delegate )
	{
		if( _delegate != null ){
			m_ResetDelegates.Add(_delegate);
		}
	}

	/// <summary>
	/// 問題開始時に呼ぶ処理を登録(開始済みなら即実行)
	/// </summary>
	public void RegisterStartDelegate( Action _delegate )
	{
		if( _delegate == null ){ return; }
		if( m_Started ){
			_delegate();
		} else {
			m_StartDelegates.Add(_delegate);
		}
	}

	/// <summary>
	/// 問題をクリアにする
	/// </summary>
	public void GameClear()
	{
		m_GameClear = true;
	}

	/// <summary>
	/// 入力受付の切り替え
	/// </summary>
	public void SetIsReceiveInput( bool _receive )
	{
		// The flag is inverted: _receive=true turns the input manager's invalid mode off.
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(!_receive);
	}

	/// <summary>
	/// クリアカウント開始
	/// </summary>
	public void StartCount()
	{
		if( m_ClearCountAnime == null ){ return; }
		// StartCount sets both bools to false, ResetCount sets both to true, and QuitCount sets
		// only Reset to true. The Animator's transitions read these combinations.
		m_ClearCountAnime.SetBool(INIT_KEY, false);
		m_ClearCountAnime.SetBool(RESET_KEY, false);
	}

	/// <summary>
	/// クリアカウント中止
	/// </summary>
	public void QuitCount()
	{
		if( m_ClearCountAnime == null ){ return; }
		m_ClearCountAnime.SetBool(RESET_KEY, true);
	}

	/// <summary>
	/// クリアカウントが終わったか
	/// </summary>
	public bool IsCountFinish()
	{
		if( m_ClearCountAnime == null ){ return false; }
		// Reads only layer 0. The count is finished while that layer is in the state named "End".
		return m_ClearCountAnime.GetCurrentAnimatorStateInfo(0).IsName(END_ANIME_NAME);
	}

	// ---------------------- << 内部関数 >> --------------------------- //
	private void ResetCount()
	{
		// The listener's static Reset runs even when there is no Animator.
		ClearCountListener.Reset();
		if( m_ClearCountAnime == null ){ return; }
		m_ClearCountAnime.SetBool(INIT_KEY, true);
		m_ClearCountAnime.SetBool(RESET_KEY, true);
	}
}
