/*
 * Turns a one-finger touch into a physics shape. A touch start opens an empty DRAW_ROOT object,
 * each move over a DRAW_LAYER collider drops a pooled circle piece under it, and touch end gives
 * the root a Rigidbody2D so the shape falls. Pieces come from the DRAW_OBJ pool of
 * ObjectPoolManagerScript, and Complement fills gaps between successive pieces. m_CreateParent,
 * m_PrevObject, m_HistroyList and m_AddMass describe the stroke in progress and are reset by
 * CreateObject and AddRigidComponent. A stroke also ends early when it would touch an
 * ignoreDrawLayer collider, when the pool runs out, or when the quest is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class PhysicsDrawManagerScript : SingletonScript<PhysicsDrawManagerScript>
{
	private enum State
	{
		IDLE,
		DRAW,
		COMPLEMENT,

		UNKNOWN,
	}

	// ---------------------- << 定数定義 >> --------------------------- //
	public const string VALID_DRAW_OBJECT_NAME	= "DrawArea";
	public const string QUESTION_LAYER			= "QuestionLayer";
	public const string DRAW_LAYER				= "DrawAreaLayer";
	public const string DEFAULT_DRAW_LAYER		= "Default";
	public const float	CIRCLE_POS_Z            = -1;

	public PhysicsMaterial2D m_BouncinessBall;
	public PhysicsMaterial2D m_DefaultBall;

	// ---------------------- << 変数定義 >> --------------------------- //
	private State				m_State;
	[HideInInspector]
	public Camera				renderCamera;
	private Vector3				m_LastPos;
	private GameObject			m_CreateParent;

	private int					m_CheckCnt;
	
	/// <summary>
	/// Holds the last piece placed or revisited; Complement fills from its position toward the next
	/// piece.
	/// </summary>
	private Transform			m_PrevObject;
	/// <summary>
	/// Counts moves that landed on an already placed piece; it only affects the mass cap in
	/// AddRigidComponent.
	/// </summary>
	private int					m_AddMass;

	/// <summary>
	/// Transforms of every piece in the current stroke, used to skip points within 0.15 * drawScale
	/// of an existing piece.
	/// </summary>
	private List<Transform>		m_HistroyList;
	
	private int					m_DrawCnt;
	public int DrawCnt { get { return m_DrawCnt; } }

	[HideInInspector]
	public string				ignoreDrawLayer		= QUESTION_LAYER;
	[HideInInspector]
	public string				defaultDrawLayer	= DEFAULT_DRAW_LAYER;
	public Color				drawColor			= Color.white;
	[HideInInspector]
	public float				drawScale			= 1.0f;

	private bool	m_BouncinessMode;
	public bool BouncinessMode{ get { return m_BouncinessMode; } set { m_BouncinessMode = value; } }
	

	public bool IsDrawing{ get { return mIsDrawing; } }
	private bool	mIsDrawing;

	/// <summary>
	/// Set once a root is opened for a touch and cleared only at touch end, quest clear or Reset. A
	/// stroke cut short by AddRigidComponent is therefore not restarted until the finger lifts.
	/// </summary>
	private bool	m_IsCreateRoot;
	private bool	mIsValidMode	= true;
	/// <summary>
	/// Drawing can start only while no stroke is being placed or filled and the mode is enabled.
	/// </summary>
	public bool IsValidDrawMode{ get { return m_State == State.IDLE && mIsValidMode; } set { mIsValidMode = value; } }

	#region	||======================= UNITY FUNCTIONS =======================||
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		if( this != SingletonScript<PhysicsDrawManagerScript>.Instance )
		{
			Destroy( this.gameObject );
			return;
		}

		m_BouncinessMode = false;

		DontDestroyOnLoad( this.gameObject );

		m_State		= State.IDLE;
		m_CheckCnt	= 0;
		m_DrawCnt	= 0;
		m_PrevObject	= null;

		m_HistroyList	= new List<Transform>();

		m_IsCreateRoot	= false;
	}


	// Use this for initialization
	void Start () {
		
		renderCamera			= Camera.main;
	}
	
	// Update is called once per frame
	void Update () {

		if( !mIsValidMode )
		{
			return;
		}

		if( SingletonScript<LayerManagerScript>.Instance.ActiveLayer != LayerManagerScript.MainLayer.GAME )
		{
			return;
		}
		// On quest clear the current stroke is finished as it is, and no touch input is read.
		if( SingletonScript<QuestionManagerScript>.Instance.IsQuestClear() )
		{
			m_IsCreateRoot	= false;
			ForceSuspensionDraw();
			return;
		}

		// カメラがなかったら
		if( renderCamera == null )
		{
			renderCamera			= Camera.main;
		}

		if( Input.touchCount <= 0 )
		{
			return;
		}

		Touch	touch	= Input.GetTouch( 0 );

		if( touch.phase == TouchPhase.Began )
		{
			if( !IsValidDrawMode )
			{
				return;
			}
			Vector2	v	= renderCamera.ScreenToWorldPoint( touch.position );
			CreateObject( v );
		}
		else if( touch.phase == TouchPhase.Moved
		||		 touch.phase == TouchPhase.Stationary )
		{
			// Bit mask for Physics2D queries. A move draws only when the point lies over a
			// collider on DRAW_LAYER.
			int		layer		= 1 << LayerMask.NameToLayer( DRAW_LAYER );
			Vector2			pos	= renderCamera.ScreenToWorldPoint( Input.mousePosition );
			Collider2D		col	= Physics2D.OverlapPoint( pos, layer );
			
			if( col )
			{
				DrawLine( pos );
			}
		}
		else if( touch.phase == TouchPhase.Ended
		||		 touch.phase == TouchPhase.Canceled )
		{
			AddRigidComponent();
			m_IsCreateRoot	= false;
		}
	}
	#endregion

	#region	||======================= PRIVATE FUNCTIONS =======================||
	/// <summary>
	/// プレイヤーが線を引くオブジェクトを生成
	/// </summary>
	/// <param name="_touch">Touch.</param>
	private void CreateObject( Vector3 _touch )
	{
		// Opens a root only once per touch. A start point within 0.2 * drawScale of an
		// ignoreDrawLayer collider is rejected, and later moves retry through DrawLine.
		if( m_CreateParent == null	&& !m_IsCreateRoot )
		{
			int		layer		= 1 << LayerMask.NameToLayer( ignoreDrawLayer );
			var		col			= Physics2D.OverlapCircle( _touch, ( 0.2f ) * drawScale, layer );

			if( col != null )
			{
				return;
			}

			m_CreateParent			= new GameObject( "DRAW_ROOT" );
			m_CreateParent.tag		= "draw_root";

			if( defaultDrawLayer != DEFAULT_DRAW_LAYER )
			{
				m_CreateParent.layer		= LayerMask.NameToLayer( defaultDrawLayer );
			}

			m_LastPos = Vector3.zero;
			m_AddMass	= 0;

			m_HistroyList.Clear();
			m_IsCreateRoot	= true;
		}
	}

	/// <summary>
	/// プレイヤーが線を引く処理
	/// </summary>
	/// <param name="_touch">Touch.</param>
	private void DrawLine( Vector3 _touch )
	{
		// Lets a touch that began outside the draw area open its root when it first reaches it.
		CreateObject( _touch );

		if( m_CreateParent == null )
		{
			return;
		}

		if( _touch == m_LastPos )					return;
		// Points closer than 0.1 * drawScale to the last placed point are skipped; with drawScale
		// 1, a move of 0.08 units places nothing.
		if( Vector3.Distance( _touch, m_LastPos ) < 0.1f * drawScale )			return;

		int		i, m;

		// 過去に生成した場所と近い場所なら処理しない
		for( i=0,m=m_HistroyList.Count; i<m; ++i )
		{
			// Coming back over an existing piece makes it the start point for gap filling and
			// raises m_AddMass instead of stacking a new piece.
			if( Vector3.Distance( m_HistroyList[i].position, _touch ) < 0.15f * drawScale )
			{
				m_PrevObject	= m_HistroyList[i];
				++m_AddMass;
				return;
			}
		}

		m_State	= State.DRAW;

		PhysicsMaterial2D	mat	= BouncinessMode ? m_BouncinessBall : m_DefaultBall;

		// 干渉に備えたチェック処理
		int		layer	= 1 << LayerMask.NameToLayer( ignoreDrawLayer );
		// Uses a slightly larger radius than the 0.2 start check. A hit leaves mIsDrawing false
		// but keeps the stroke open.
		Collider2D	col	= Physics2D.OverlapCircle( _touch, ( 0.22f ) * drawScale, layer );
		if( col != null )			{ mIsDrawing = false;	return; }
		mIsDrawing	= true;

		GameObject	obj		= SingletonScript<ObjectPoolManagerScript>.Instance.GetInstance( ObjectPoolManagerScript.ObjKind.DRAW_OBJ, _touch, mat, drawColor );
		if( obj == null )
		{
			// An empty pool ends the stroke and makes the shape physical.
			AddRigidComponent();
			return;
		}
		
		obj.transform.localScale	= new Vector2( 0.45f * drawScale, 0.45f * drawScale );

		if( defaultDrawLayer != DEFAULT_DRAW_LAYER )
		{
			obj.layer		= LayerMask.NameToLayer( defaultDrawLayer );
		}

		// 間が空いていたら埋める
		if( m_PrevObject != null
		&&	Vector3.Distance( obj.transform.position, m_PrevObject.position ) > 0.25f * drawScale )
		{
			// Pieces more than 0.25 * drawScale apart are joined by filler pieces.
			m_State				= State.COMPLEMENT;
			Complement( _touch );
		}

		// Complement can end the stroke through ForceSuspensionDraw, which clears m_CreateParent.
		// The new piece then goes straight back to the pool.
		if( m_CreateParent == null )
		{
			SingletonScript<ObjectPoolManagerScript>.Instance.ReleaseObject( ObjectPoolManagerScript.ObjKind.DRAW_OBJ, obj );
			m_State	= State.IDLE;
			return;
		}

		m_HistroyList.Add( obj.transform );	

		obj.transform.parent	= m_CreateParent.transform;

		m_PrevObject			= obj.transform;
		m_LastPos				= _touch;
	}

	/// <summary>
	/// Steps from m_PrevObject toward dest at intervals of 0.45 * drawScale * 0.75 / 2. With
	/// drawScale 1 the interval is 0.16875, so a 0.5 gap gives cnt = (int)2.96 = 2 pieces, at 0.169
	/// and 0.338 from the start. Each step is checked against ignoreDrawLayer with the piece's
	/// radius, and a hit ends the stroke.
	/// </summary>
	private void Complement( Vector3 dest )
	{
		Vector3	src			= m_PrevObject.position;
		Vector2	normal		= dest - src;
		normal.Normalize();
		float	objSize		= 0.45f * drawScale;
		float	interval	= ( objSize  * 0.75f ) / 2.0f;
		int		cnt			= (int)( Vector2.Distance( src, dest )/interval );

		Vector3	pos			= src;
		// Filler pieces sit at z = CIRCLE_POS_Z whatever the previous piece's z was.
		pos.z				= CIRCLE_POS_Z;

		int		layer		= 1 << LayerMask.NameToLayer( ignoreDrawLayer );

		for( int i=0; i<cnt; ++i )
		{
			pos.x	+= normal.x * interval;
			pos.y	+= normal.y * interval;
			var	col	= Physics2D.OverlapCircle( pos, objSize / 2.0f, layer );
			if( col != null )
			{
				ForceSuspensionDraw();
				break;
			}

			PhysicsMaterial2D	mat	= BouncinessMode ? m_BouncinessBall : m_DefaultBall;

			GameObject	obj		= SingletonScript<ObjectPoolManagerScript>.Instance.GetInstance( ObjectPoolManagerScript.ObjKind.DRAW_OBJ, pos, mat, drawColor );

			// An empty pool stops filling but leaves the stroke open.
			if( obj == null )			{ return; }

			obj.transform.localScale	= new Vector2( 0.45f * drawScale, 0.45f * drawScale );
			if( defaultDrawLayer != DEFAULT_DRAW_LAYER )
			{
				obj.layer				= LayerMask.NameToLayer( defaultDrawLayer );
			}

			obj.transform.parent	= m_CreateParent.transform;

			m_HistroyList.Add( obj.transform );
		}
	}

	/// <summary>
	/// Finishes the current stroke: an empty root is destroyed, otherwise DrawCnt rises and the
	/// root gets a Rigidbody2D. Does nothing when no root is open.
	/// </summary>
	private void AddRigidComponent()
	{
		if( m_CreateParent == null )
		{
			return;
		}

		mIsDrawing	= false;

		m_State		= State.IDLE;

		if( m_CreateParent.transform.childCount == 0 )
		{
			Destroy( m_CreateParent );
			m_AddMass	= 0;
			return;
		}

		++m_DrawCnt;

		// Rigidbodyを生成してmass,gravityを設定
		Rigidbody2D	rigid			= m_CreateParent.AddComponent<Rigidbody2D>();
		int			childCnt		= m_CreateParent.transform.childCount;
		// Mass is the piece count, but becomes 99 once pieces plus revisits reach 100: 80 pieces
		// and 25 revisits give 99, while 80 and 5 give 80.
		if( (childCnt+m_AddMass)		>= 100 )		{ childCnt = 99; }
		rigid.mass					= childCnt;
		rigid.gravityScale			= SingletonScript<GravityManagerScript>.Instance.GravityScale * drawScale;

		/**** ここまでRigidbody2D追加処理 ****/
		/**** ここからレイヤー設定処理 ****/
		int		layer			= LayerMask.NameToLayer( ignoreDrawLayer );

		Transform	trans		= m_CreateParent.transform;
		// Finished pieces move to ignoreDrawLayer, so the overlap checks in CreateObject, DrawLine
		// and Complement treat them as obstacles for later strokes.
		for( int i=0, m=trans.childCount; i<m; ++i )
		{
			Transform	t		= trans.GetChild( i );
			t.gameObject.layer	= layer;
		}
		m_CreateParent			= null;
		m_PrevObject			= null;
	}

	private void ForceSuspensionDraw()
	{
		m_State		= State.IDLE;

		AddRigidComponent();
	}


	#endregion

	#region	||======================= PUBLIC FUNCTIONS =======================||
	public void Reset()
	{
		m_DrawCnt	= 0;

		m_IsCreateRoot	= false;

		ClearDrewObjects();
	}

	public void ClearDrewObjects()
	{
		GameObject[]	objs	= GameObject.FindGameObjectsWithTag( "draw_root" );

		for( int i=0, m=objs.Length; i<m; ++i )
		{
			Transform	trans	= objs[ i ].transform;

			// Always takes child 0, because ReleaseObject reparents it to the pool and shifts the
			// rest down; n is read before the loop starts.
			for( int j=0, n=trans.childCount; j<n; ++j )
			{
				SingletonScript<ObjectPoolManagerScript>.Instance.ReleaseObject( ObjectPoolManagerScript.ObjKind.DRAW_OBJ, trans.GetChild( 0 ).gameObject );
			}

			Destroy( objs[ i ] );
		}

		m_PrevObject		= null;
	}

	/// <summary>
	/// Ends the current stroke at once, as touch end does, but leaves m_IsCreateRoot set.
	/// </summary>
	public void InvalidTouchPos()
	{
		ForceSuspensionDraw();
	}

	#endregion
}
