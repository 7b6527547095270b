/*
 * Lets the player draw physical shapes in physics play mode: a press starts a stroke under a new
 * DRAW_ROOT object, drags add sphere prefabs along the path, and release turns the stroke into one
 * Rigidbody2D body. The pointer handlers call CreateDrawRoot and then DrawLine. DrawLine skips
 * points too close to the last sphere or to any sphere already in the stroke, refuses points that
 * overlap QuestionLayer colliders, and fills gaps through Complement. AddRigidComponent finalizes
 * a stroke on pointer up, when the goal state leaves IDLE, or when Complement meets an obstacle,
 * and moves its spheres onto QuestionLayer so later strokes treat them as obstacles. One static
 * instance, set in Awake, backs the static counters, Reset and mode switching.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.EventSystems;

namespace jp.co.lanvivia.physics.craft
{
    public class PhysicsDrawManager : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
    {
		const float CIRCLE_POS_Z = -1f;

		/// <summary>
		/// Awake sets this to the latest instance; every static member reads through it and returns
		/// 0 or null, or does nothing, while it is null.
		/// </summary>
		public static PhysicsDrawManager m_Instance				= null;
        public PhysicsMaterial2D m_DefaultBall;
        /// <summary>
        /// Position of the last sphere DrawLine placed directly; a new root resets it to zero.
        /// </summary>
        Vector3 m_LastPos;

        #region 描画数と描画質量
        public static int DrawCount
        {
			get
			{
				return ( m_Instance == null ) ? 0 : m_Instance.m_DrawCnt;
			}
		}
        [SerializeField]
        int m_DrawCnt;

        public static int DrawMass
        {
			get
			{
				return ( m_Instance == null ) ? 0 : m_Instance.m_DrawMass;
			}
		}
        [SerializeField]
        int m_DrawMass;
        #endregion

        GameObject m_CreateParent;
        Transform m_PrevObject;
        /// <summary>
        /// Counts touches within 0.15 of a sphere already in the stroke; such touches add no sphere
        /// but count toward the mass cap.
        /// </summary>
        int m_AddMass;
		/// <summary>
		/// Spheres of the current stroke, both direct and gap-filling, used for the 0.15 proximity
		/// test.
		/// </summary>
		List<Transform> m_HistroyList;
        /// <summary>
        /// True from root creation until a handler or Update finalizes the stroke; while it is true
        /// CreateDrawRoot creates nothing, so callers clear it after AddRigidComponent.
        /// </summary>
        private bool m_IsCreateRoot = false;
		private bool m_IsDrawing = false;
		private bool m_IsReset = true;

		[SerializeField]
		UnityEngine.Camera m_GameCamera;

		#region 改修向け追加項目
		public bool IsDrawing
		{
			get
			{
				return m_IsDrawing;
			}
		}
		public static int TotalDrawCount
		{
			get
			{
				return ( m_Instance == null ) ? 0 : m_Instance.m_ToralCount;
			}
		}
		[SerializeField]
		int m_ToralCount	= 0;				// オブジェクトが削除され、生成された時の合計

		public static int FieldDrawCount
		{
			get
			{
				return ( m_Instance == null ) ? 0 : m_Instance.m_FieldCount;
			}
		}
		[SerializeField]
		int m_FieldCount	= 0;

		/// <summary>
		/// Spheres created since the last finalization, gap fillers included; they are handed to
		/// DrawObject and the totals, then zeroed.
		/// </summary>
		int m_TempCount = 0;

		#endregion

		// Use this for initialization
		void Awake()
		{
			m_Instance = this;
			
			m_DrawCnt = 0;
			m_DrawMass = 0;
			m_PrevObject = null;
			m_HistroyList = new List<Transform>();
			m_IsCreateRoot = false;
			
			m_GameCamera = Camera.main;
        }

        void Start()
        {
        }

        void Update()
        {
			// パーツを全部落とした状態で次のステージへ行くと、次のパーツが落ちる前にコマンドウィンドウが開かれてしまう
			// なのでゴールコマンド出しはゴールチェックが終わってからにする
			if( m_IsCreateRoot && ( GoalManager.State != GoalManager.GOAL_STATE.IDLE ) )
			{
				// ドラッグした分だけオブジェクトを作ってるのでドラッグ中にオブジェクトが消えてしまったらIDLE
				// なのでドラッグが終わった時の処理はここで行う
				AddRigidComponent();
				// Clearing the flag stops later frames from finalizing again.
				m_IsCreateRoot = false;
			}
		}

		public static void ChangeState( CraftStateManager.PLAY_MODE _mode )
		{
			if( m_Instance == null )
			{
				return;
			}
			
			// An inactive object gets no Update, so hiding it outside PHYSICS mode also stops
			// drawing.
			m_Instance.gameObject.SetActive( _mode == CraftStateManager.PLAY_MODE.PHYSICS );
		}

		void CreateDrawRoot( Vector3 _touch )
		{
            // A null root with the flag still set means Complement already finalized the stroke
            // while the pointer is held, so no new stroke starts until release.
            if ( m_CreateParent == null && (!m_IsCreateRoot))
            {
				int layerMask	= 1 << LayerMask.NameToLayer("QuestionLayer");
                // A press within 0.2 of a QuestionLayer collider, such as a finished stroke,
                // starts no stroke.
                var hitCheck	= Physics2D.OverlapCircle( _touch, 0.2f, layerMask );
				if( hitCheck != null )
				{
					return;
				}
				
				m_CreateParent = new GameObject("DRAW_ROOT");
				m_CreateParent.tag = "Q_Craft_draw_root";
                m_CreateParent.transform.SetParent(this.transform);
                m_CreateParent.layer = LayerMask.NameToLayer("DrawAreaLayer");
				
                m_LastPos = Vector3.zero;
				m_AddMass = 0;
                m_HistroyList.Clear();
				
				m_IsCreateRoot = true;
			}
		}
		
        void DrawLine( Vector3 _touch )
        {
			CreateDrawRoot( _touch );

            if (m_CreateParent == null)
            {
				return;
            }

            if (_touch == m_LastPos)
            {
				return;
            }

			// Points under 0.1 from the last direct sphere are ignored, so a slow drag does not
			// pile spheres together.
			if( Vector3.Distance( _touch, m_LastPos ) < 0.1f )
			{
				return;
            }

            var cnt = m_HistroyList.Count;
            // Landing within 0.15 of a sphere in this stroke makes that sphere the previous point
            // instead of adding a new one, so the next gap fill starts from it.
            for (int i = 0; i < cnt; ++i)
            {
                var dis = Vector3.Distance(m_HistroyList[i].position, _touch);
				if( dis < 0.15f )
				{
					m_PrevObject = m_HistroyList[i];
					m_AddMass++;
					return;
				}
			}

			var material = m_DefaultBall;

			// 判定用レイヤーを作成
			// クエスチョンレイヤーを作成
			int layerMask = 1 << LayerMask.NameToLayer("QuestionLayer");
			// 生成地点にオブジェクトが重なっていないか調べる
			// OverlapCircle でオブジェクトとの判定を取る
			var hit = Physics2D.OverlapCircle( new Vector2( _touch.x, _touch.y ), 0.22f, layerMask );
			// 重なっているとき
			if( hit != null )
			{
				// A blocked point leaves the stroke open; the next free point is bridged from the
				// last sphere by Complement, which finalizes the stroke if the bridge meets the
				// obstacle.
				m_IsDrawing = false;
				return;
			}
			
			m_IsDrawing = true;
			var ball = CreateObject( _touch, material, Color.white );
			if( ball == null ) 
			{
				AddRigidComponent();
				return;
			}

            if (m_PrevObject != null)
			{
				var dis = Vector3.Distance(ball.transform.position, m_PrevObject.position);
				// A jump over 0.25, such as 0.6 on a fast drag, is filled by Complement.
				if (dis > 0.25f)
				{
					Complement( _touch );
                }
			}

            // Complement may have finalized the stroke and cleared the root, so the new sphere has
            // no parent and is destroyed.
            if (m_CreateParent == null)
            {
                ReleaseObject(ball);
                return;
            }

            m_HistroyList.Add(ball.transform);
            ball.transform.parent = m_CreateParent.transform;
            m_PrevObject = ball.transform;
            m_LastPos = _touch;
		}
		
        /// <summary>
        /// Walks from the previous sphere toward _b in 0.16 steps, placing a sphere at each step,
        /// until a placed one is within 1.01 of _b or 149 are placed. From (0,0) to (1.5,0) it
        /// places spheres at 0.16, 0.32, 0.48 and 0.64, then stops because 0.64 lies 0.86 from _b.
        /// A step within 0.22 of a QuestionLayer collider finalizes the stroke.
        /// </summary>
        void Complement( Vector3 _b )
        {
			var a = m_PrevObject.position;
			var direction = _b - m_PrevObject.position;
			direction.Normalize();

            var i = 1;

            var moveTo = direction * ( i * 0.16f );
            var pos = moveTo + a;


            while ( true )
            {
                moveTo = direction * ( i * 0.16f );
                pos = moveTo + a;
				pos.z = CIRCLE_POS_Z;

				// 判定用レイヤーを作成
				// クエスチョンレイヤーを作成
				int layerMask = 1 << LayerMask.NameToLayer("QuestionLayer");
				// 生成地点にオブジェクトが重なっていないか調べる
				// OverlapCircle でオブジェクトとの判定を取る
				var hit = Physics2D.OverlapCircle( new Vector2( pos.x, pos.y ), 0.22f, layerMask );
				// 重なっているとき
				if( hit != null )
				{
					ForceSuspensionDraw( );
					break;
				}
				
				var material = m_DefaultBall;
				var ball = CreateObject(pos, material, Color.white );
                if ( ball == null )
                {
                    return;
                }
                ball.transform.parent = m_CreateParent.transform;
                m_HistroyList.Add(ball.transform);
                ++i;

                if ( Vector3.Distance(pos, _b) <= 1.01f )
                {
                    break;
                }
                if ( i >= 150 )
                {
                    break;
                }
            }
        }
		
        /// <summary>
        /// Finalizes the current root: an empty root is destroyed; otherwise its child colliders
        /// become one compound Rigidbody2D. It does nothing without a root, so release can always
        /// call it.
        /// </summary>
        private void AddRigidComponent()
		{
			if( m_CreateParent == null )
			{
				return;
			}
			
			m_IsDrawing = false;
			
			if (m_CreateParent.transform.childCount == 0)
			{
                Destroy(m_CreateParent);
				m_AddMass = 0;
				return;
            }
            else
            {
                ++m_DrawCnt;
                if (m_IsReset)
				{
					PartsManager.SetRigidBodyParam( );
					m_IsReset = false;
				}

                var rb = m_CreateParent.AddComponent<Rigidbody2D>();
                var mass = m_CreateParent.transform.childCount;
                // Mass is the child count unless children plus revisits reach 100, in which case
                // it is 99: 60 children and 45 revisits give 99, and 60 and 10 give 60.
                if ( ( mass + m_AddMass ) >= 100)
                {
                    mass = 100 - 1;
                }
                rb.mass = mass;
                m_DrawMass += mass;
                rb.gravityScale = 1;

				// 子のレイヤーをQuestionLayerに変更
				int layer = LayerMask.NameToLayer( "QuestionLayer" );
				var parent = m_CreateParent.transform;
				int childCount = parent.childCount;
				// On QuestionLayer these spheres block the overlap checks of later strokes.
				for( int i = 0 ; i < childCount ; i++ )
				{
					var child = parent.GetChild( i );
					child.gameObject.layer = layer;
				}
				
				m_CreateParent.AddComponent<DrawObject>().DrawCount = m_TempCount;
				m_ToralCount += m_TempCount;	// 子供の数をトータルに追加する
				m_FieldCount += m_TempCount;
				m_TempCount = 0;

				m_CreateParent = null;
            }

            m_PrevObject = null;
        }

        private void ForceSuspensionDraw( )
        {
			AddRigidComponent();
		}

		public GameObject CreateObject(Vector3 _pos, PhysicsMaterial2D _material, Color _color )
		{
			// Loads the prefab on every call and expects it to carry a SpriteRenderer and a
			// CircleCollider2D.
			GameObject obj = Instantiate(Resources.Load("Prefab/02_Craft/Sphere")) as GameObject;
			obj.tag = "Q_Craft_DrawSphere";
            var sp = obj.GetComponent<SpriteRenderer>();
            sp.color = _color;

            var cc2d = obj.GetComponent<CircleCollider2D>();
			cc2d.sharedMaterial = _material;

            var t = cc2d.transform;
            t.position = new Vector3(_pos.x, _pos.y, 0);
            t.rotation = Quaternion.identity;


			m_TempCount++;

            return obj;
		}

        public void ReleaseObject(GameObject _obj)
        {
            if (_obj == null)
            {
                return;
            }
            Destroy(_obj);
			_obj	= null;
		}
		
		public static void Reset()
		{
			if( m_Instance == null )
			{
				return;
			}
			
			// Destroys every drawn body under the manager, a stroke in progress included; Destroy
			// takes effect at the end of the frame.
			foreach( Transform child in m_Instance.transform )
			{
				Destroy( child.gameObject );
			}
			
			m_Instance.m_DrawCnt			= 0;
			m_Instance.m_DrawMass			= 0;
			m_Instance.m_ToralCount			= 0;
			m_Instance.m_FieldCount			= 0;
			m_Instance.m_TempCount			= 0;
			m_Instance.m_IsReset			= true;
		}
		
		//---- IPointerDownHandler 
        public void OnPointerDown(PointerEventData _eventData)
        {
			if( CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS )
			{
				return;
			}
			
			if( GoalManager.State != GoalManager.GOAL_STATE.IDLE )
			{
				return;
			}
			
			var pos = m_GameCamera.ScreenToWorldPoint( _eventData.position );
			
			CreateDrawRoot( pos );
			DrawLine( pos );
		}
		
		//---- IDragHandler
        public void OnDrag(PointerEventData _eventData)
        {
			if( CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS )
			{
				return;
			}
			
			if( GoalManager.State != GoalManager.GOAL_STATE.IDLE )
			{
				// ドラッグ終了したものとしてオブジェクト化する
				if( m_IsCreateRoot )
				{
					AddRigidComponent();
					m_IsCreateRoot = false;
				}
				return;
			}
			
            // The Vector2 cast drops z, so distances are measured in the plane where spheres sit
            // at z 0.
            var pos = (Vector2)UnityEngine.Camera.main.ScreenToWorldPoint( _eventData.position );

			int layerMask = 1 << LayerMask.NameToLayer("DrawAreaLayer");
            var hit = Physics2D.OverlapPoint(pos, layerMask);
            // Only points over a DrawAreaLayer collider draw; other points are skipped without
            // ending the stroke.
            if ( hit )
            {
				DrawLine( pos );
            }
        }
		
		//---- IPointerUpHandler
        public void OnPointerUp(PointerEventData _eventData)
        {
			if( CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS )
			{
				return;
			}
			
			// ドラッグ終了したものとしてオブジェクト化する
			AddRigidComponent();
			// Clearing the flag lets the next press create a root, even after Complement finalized
			// this stroke.
			m_IsCreateRoot = false;
		}

		/// <summary>
		/// Raises only the field count, not the total.
		/// </summary>
		public static void AddObjectCount( int _add )
		{
			if( m_Instance == null )
			{
				return;
			}
			
			m_Instance.m_FieldCount += _add;
		}
		
		/// <summary>
		/// Gets the renderers of active objects under the manager, the drawn spheres among them.
		/// </summary>
		public static SpriteRenderer[] GetSphereRendererList( )
		{
			if( m_Instance == null )
			{
				return null;
			}
			
			var renderList = m_Instance.GetComponentsInChildren<SpriteRenderer>( );
			return renderList;
		}

#region detail
		enum State
		{
			IDLE,
			DRAW,
			COMPLEMENT,
			UNKNOWN,
		}
#endregion
    }
}
