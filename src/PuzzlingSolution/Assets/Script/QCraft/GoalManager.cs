/*
 * Decides when a craft level is cleared. ParseFromJSON loads the goal settings and, for a wall
 * goal, switches that wall's HitCheckWall to collision mode. HitCheckWall then reports contacts
 * through AddHit and RemoveHit, which map each collider to its goal target and keep a contact
 * count per target. After StartClearCheck, Update tests the condition every frame and calls Clear,
 * which moves the state from IDLE to CLEAR. ClearedProcess moves it to END once the clear
 * animation is done, and ResetHitList returns it to IDLE.
 */
using System.Collections.Generic;
using UnityEngine;
using jp.co.lanvivia.physics.craft.define;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ゴール条件の判定
	/// 作品データの goal_condition:
	///   goal_type    : GOAL_TYPE    ゴール(画面の上下左右の壁 / クリアエリア)
	///   condition    : CONDITION    触れたらクリア / 離れたらクリア(CONTINUE はクリアカウントの間続くこと)
	///   target_type  : TARGET_TYPE  ゴールさせる物(クリア対象パーツ / 描いた線)
	///   compare_sign : COMPARE_SIGN 数の比べ方(以上 / ちょうど)
	///   target_num   : 数
	/// </summary>
	public class GoalManager : MonoBehaviour
	{
		/// <summary>
		/// ゴールの状態
		/// </summary>
		public enum GOAL_STATE
		{
			IDLE,		// プレイ中
			CLEAR,		// クリア演出中
			END,		// クリア処理済み
		}

		private const string KEY_GOAL_TYPE		= "goal_type";
		private const string KEY_CONDITION		= "condition";
		private const string KEY_TARGET_TYPE	= "target_type";
		private const string KEY_COMPARE_SIGN	= "compare_sign";
		private const string KEY_TARGET_NUM		= "target_num";

		private const string TAG_CLEAR_TARGET	= "Q_Craft_ClearTarget";
		private const string TAG_DRAW_ROOT		= "Q_Craft_draw_root";

		/// <summary>
		/// ゴールの壁(FloorManager の子)
		/// </summary>
		private static readonly string[] WALL_NAMES = { "BlockTop", "BlockBottom", "BlockLeft", "BlockRight" };

		private static GoalManager m_Instance = null;

		private GOAL_TYPE m_GoalType			= GOAL_TYPE.RANGE;
		private CONDITION m_ClearCondition		= CONDITION.TOUCH;
		private TARGET_TYPE m_TargetType		= TARGET_TYPE.PARTS_OBJ;
		private COMPARE_SIGN m_CompareSign		= COMPARE_SIGN.MORE;
		private int m_TargetNum					= 1;

		private GOAL_STATE m_State				= GOAL_STATE.IDLE;
		private bool m_IsCheck					= false;	// 判定中か
		private bool m_IsCounting				= false;	// クリアカウント中か

		/// <summary>
		/// ゴールに触れている物と、触れているコライダーの数
		/// </summary>
		private Dictionary<GameObject, int> m_HitList = new Dictionary<GameObject, int>();

		private static GoalManager Instance
		{
			get
			{
				if( m_Instance == null )
				{
					// AddComponent runs Awake at once, and Awake also assigns m_Instance. Nothing
					// here keeps the object across scene loads.
					m_Instance = new GameObject( "GoalManager" ).AddComponent<GoalManager>();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// クリア条件
		/// </summary>
		public static CONDITION ClearCondition
		{
			// These read-only accessors return defaults when no instance exists, rather than
			// creating one.
			get { return ( m_Instance != null ) ? m_Instance.m_ClearCondition : CONDITION.TOUCH; }
		}

		/// <summary>
		/// ゴールの状態
		/// </summary>
		public static GOAL_STATE State
		{
			get { return ( m_Instance != null ) ? m_Instance.m_State : GOAL_STATE.IDLE; }
		}

		void Awake()
		{
			m_Instance = this;
		}

		void OnDestroy()
		{
			if( m_Instance == this )
			{
				m_Instance = null;
			}
		}

		/// <summary>
		/// クリアの判定方法(CLEAR_TYPE)
		/// </summary>
		public static int GetClearType()
		{
			// Any goal type other than RANGE counts as hitting a wall.
			if( m_Instance == null || m_Instance.m_GoalType == GOAL_TYPE.RANGE )
			{
				return (int)CLEAR_TYPE.INRANGE;
			}
			return (int)CLEAR_TYPE.HITWALL;
		}

		/// <summary>
		/// ゴール条件を読み込む
		/// </summary>
		public static void ParseFromJSON( Dictionary<string, object> _data )
		{
			var gm = Instance;
			// The defaults are restored first, so a key missing from this data never keeps its
			// value from a previous level.
			gm.m_GoalType		= GOAL_TYPE.RANGE;
			gm.m_ClearCondition	= CONDITION.TOUCH;
			gm.m_TargetType		= TARGET_TYPE.PARTS_OBJ;
			gm.m_CompareSign	= COMPARE_SIGN.MORE;
			gm.m_TargetNum		= 1;

			if( _data != null )
			{
				// Each value is unboxed as long because that is how the parsed JSON holds
				// integers. Unboxing directly to int or to an enum would throw.
				if( _data.ContainsKey( KEY_GOAL_TYPE ) )	{ gm.m_GoalType = (GOAL_TYPE)(long)_data[KEY_GOAL_TYPE]; }
				if( _data.ContainsKey( KEY_CONDITION ) )	{ gm.m_ClearCondition = (CONDITION)(long)_data[KEY_CONDITION]; }
				if( _data.ContainsKey( KEY_TARGET_TYPE ) )	{ gm.m_TargetType = (TARGET_TYPE)(long)_data[KEY_TARGET_TYPE]; }
				if( _data.ContainsKey( KEY_COMPARE_SIGN ) )	{ gm.m_CompareSign = (COMPARE_SIGN)(long)_data[KEY_COMPARE_SIGN]; }
				if( _data.ContainsKey( KEY_TARGET_NUM ) )	{ gm.m_TargetNum = (int)(long)_data[KEY_TARGET_NUM]; }
			}

			// 画面の壁がゴールなら、その壁に判定をつける
			if( gm.m_GoalType != GOAL_TYPE.RANGE )
			{
				var floor = FindObjectOfType<FloorManager>();
				// The goal type's numeric value is the index into WALL_NAMES. If there is no
				// FloorManager or no such wall, no wall is set up.
				var wall = ( floor != null ) ? floor.transform.Find( WALL_NAMES[(int)gm.m_GoalType] ) : null;
				if( wall != null )
				{
					var hcw = wall.GetComponent<HitCheckWall>();
					if( hcw == null )
					{
						hcw = wall.gameObject.AddComponent<HitCheckWall>();
					}
					// Passing false puts the wall in collision mode, so bodies that bump into it
					// are counted instead of triggers.
					hcw.SelectClearInRange( false );
				}
			}
		}

		/// <summary>
		/// 判定を始める
		/// </summary>
		public static void StartClearCheck()
		{
			Instance.m_IsCheck = true;
		}

		/// <summary>
		/// 接触の記録を消して最初の状態に戻す(やり直し)
		/// </summary>
		public static void ResetHitList()
		{
			if( m_Instance == null )
			{
				return;
			}

			// This also stops checking and counting, so StartClearCheck must be called again
			// before the level can be cleared.
			m_Instance.m_HitList.Clear();
			m_Instance.m_IsCheck	= false;
			m_Instance.m_IsCounting	= false;
			m_Instance.m_State		= GOAL_STATE.IDLE;
		}

		/// <summary>
		/// ゴールに触れた
		/// </summary>
		public static void AddHit( GameObject _obj )
		{
			if( m_Instance == null )
			{
				return;
			}

			var target = m_Instance.FindTarget( _obj );
			if( target == null )
			{
				return;
			}

			int count;
			// TryGetValue leaves count at 0 for a new target. Counts are per collider: a target
			// touching with two colliders has a count of 2 and stays in the list until both leave.
			m_Instance.m_HitList.TryGetValue( target, out count );
			m_Instance.m_HitList[target] = count + 1;
		}

		/// <summary>
		/// ゴールから離れた
		/// </summary>
		public static void RemoveHit( GameObject _obj )
		{
			if( m_Instance == null )
			{
				return;
			}

			var target = m_Instance.FindTarget( _obj );
			int count;
			if( target == null || ! m_Instance.m_HitList.TryGetValue( target, out count ) )
			{
				return;
			}

			if( count <= 1 )
			{
				m_Instance.m_HitList.Remove( target );
			}
			else
			{
				m_Instance.m_HitList[target] = count - 1;
			}
		}

		/// <summary>
		/// クリア演出が終わった(ClearImage のアニメーションから)
		/// </summary>
		public static void ClearedProcess()
		{
			// This runs only once and only after Clear, so repeated animation events cannot start
			// the after-clear process twice.
			if( m_Instance == null || m_Instance.m_State != GOAL_STATE.CLEAR )
			{
				return;
			}

			m_Instance.m_State = GOAL_STATE.END;
			PhysicsPersonalManager.RunProcessAfterCleared();
		}

		void Update()
		{
			// Nothing is tested before StartClearCheck, and the test stops once Clear changes the
			// state.
			if( ! m_IsCheck || m_State != GOAL_STATE.IDLE )
			{
				return;
			}

			bool isSatisfied = IsSatisfied();

			if( m_ClearCondition == CONDITION.TOUCH_CONTINUE || m_ClearCondition == CONDITION.LEAVE_CONTINUE )
			{
				// 条件がクリアカウントの間続いたらクリア
				if( isSatisfied )
				{
					// On the first satisfied frame the count is only shown. On later frames the
					// level clears once ClearCount reports that the count has finished. If the
					// condition is lost, the count is hidden, so it starts over next time.
					if( ! m_IsCounting )
					{
						m_IsCounting = true;
						ClearCount.ViewClearCount( true );
					}
					else if( ClearCount.IsCountFinish() )
					{
						Clear();
					}
				}
				else if( m_IsCounting )
				{
					m_IsCounting = false;
					ClearCount.ViewClearCount( false );
				}
			}
			else if( isSatisfied )
			{
				Clear();
			}
		}

		/// <summary>
		/// 条件を満たしているか
		/// </summary>
		bool IsSatisfied()
		{
			// 消えた物は外す
			var removed = new List<GameObject>();
			// Destroyed objects compare equal to null in Unity. They are collected into a separate
			// list first, because removing keys while enumerating the dictionary would throw.
			foreach( var hit in m_HitList.Keys )
			{
				if( hit == null )
				{
					removed.Add( hit );
				}
			}
			removed.ForEach( _obj => m_HitList.Remove( _obj ) );

			int touch = m_HitList.Count;
			int num = touch;
			if( m_ClearCondition == CONDITION.LEAVE || m_ClearCondition == CONDITION.LEAVE_CONTINUE )
			{
				string tag = ( m_TargetType == TARGET_TYPE.DRAW_OBJ ) ? TAG_DRAW_ROOT : TAG_CLEAR_TARGET;
				// For the leave conditions, num is the number of tagged objects that are not
				// touching. Example: with 5 clear targets tagged and 2 touching, num = 3, which
				// meets a target_num of 3 with either compare sign.
				num = GameObject.FindGameObjectsWithTag( tag ).Length - touch;
			}

			if( m_CompareSign == COMPARE_SIGN.EQUAL )
			{
				return num == m_TargetNum;
			}
			return num >= m_TargetNum;
		}

		/// <summary>
		/// クリア
		/// </summary>
		void Clear()
		{
			// Switching to CLEAR stops the checks in Update, and input is disabled while the clear
			// image is shown.
			m_State		= GOAL_STATE.CLEAR;
			m_IsCheck	= false;

			EventSystemMonitor.SetActive( false );
			ClearImage.SetActive( true );
			PhysicsPersonalManager.RunProcessCleared();
		}

		/// <summary>
		/// 触れたコライダーからゴールさせる物を探す
		/// </summary>
		GameObject FindTarget( GameObject _obj )
		{
			// Walks from the collider up through its parents. A drawn line matches the first
			// ancestor tagged as a draw root. For parts, the walk stops at the nearest
			// PhysicsParts, so a contact on a part that is not a clear target returns null even if
			// a higher parent is a clear target.
			for( var t = _obj.transform ; t != null ; t = t.parent )
			{
				if( m_TargetType == TARGET_TYPE.DRAW_OBJ )
				{
					if( t.CompareTag( TAG_DRAW_ROOT ) )
					{
						return t.gameObject;
					}
				}
				else if( t.GetComponent<PhysicsParts>() != null )
				{
					// 一番近いパーツがクリア対象か
					return t.CompareTag( TAG_CLEAR_TARGET ) ? t.gameObject : null;
				}
			}
			return null;
		}
	}
}
