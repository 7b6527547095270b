/*
 * Keeps fixed-size pools of prebuilt objects, one pool per ObjKind, created once in Awake from the
 * inspector's PoolInfo list and kept under a per-kind parent beneath this persistent object.
 * GetInstance hands out the first inactive object of a kind, already placed and activated.
 * ReleaseObject returns an object by reparenting it, resetting its layer to Default and
 * deactivating it. ReleaseObjectEnqueue defers that return until the next Update, which drains the
 * whole queue. Pools never grow, so a request made when every object of a kind is active yields
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public class ObjectPoolManagerScript : SingletonScript<ObjectPoolManagerScript> {

	/// <summary>
	/// Set in the inspector. Each kind should appear once, since a repeated kind makes the
	/// Dictionary.Add calls in Awake throw.
	/// </summary>
	public PoolInfo[]							m_PoolInfo;

	private Dictionary<ObjKind, GameObject[]>	m_ObjectPool;
	private Dictionary<ObjKind, GameObject>		m_ObjectPoolParent;
	private Queue<ReleaseQueue>					m_ReleaseQueue;

	[System.Serializable]
	public class PoolInfo
	{
		public GameObject	obj;
		public int			max;
		public ObjKind		kind;
	}

	private class ReleaseQueue
	{
		public ObjKind	kind;
		public GameObject	obj;

		public ReleaseQueue( ObjKind _kind, GameObject _obj )
		{
			kind	= _kind;
			obj		= _obj;
		}
	}

	#region	||======================= UNITY FUNCTIONS =======================||

	private void Awake()
	{
		// Only the singleton instance builds pools; any extra copy destroys its own GameObject.
		if( this != SingletonScript<ObjectPoolManagerScript>.Instance )
		{
			Destroy(this.gameObject);
			return;
		}

		// 40固定に
		Application.targetFrameRate = 40;

		DontDestroyOnLoad(this.gameObject);

		m_ReleaseQueue		= new Queue<ReleaseQueue>();
		m_ObjectPool		= new Dictionary<ObjKind, GameObject[]>();
		m_ObjectPoolParent	= new Dictionary<ObjKind, GameObject>();

		for( int i=0, m=m_PoolInfo.Length; i<m; ++i )
		{
			GameObject	parent = new GameObject( m_PoolInfo[ i ].kind.ToString() );
			m_ObjectPoolParent.Add( m_PoolInfo[ i ].kind, parent );
			parent.transform.parent	= transform;

			int			max		= m_PoolInfo[ i ].max;
			GameObject[]	pool	= new GameObject[ max ];
			for( int j=0; j<max; ++j )
			{
				// Every object is instantiated here and left inactive, so max is all the pool of
				// this kind will ever hold.
				pool[ j ]	= (GameObject)Instantiate( m_PoolInfo[ i ].obj );
				pool[ j ].transform.parent	= parent.transform;
				pool[ j ].SetActive(false);
			}
			
			m_ObjectPool.Add( m_PoolInfo[ i ].kind, pool );
		}

	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if( m_ReleaseQueue.Count <= 0 )
		{
			return;
		}

		while( m_ReleaseQueue.Count > 0 )
		{
			ReleaseQueue	data = m_ReleaseQueue.Dequeue();
			ReleaseObject( data.kind, data.obj );
		}
	}
	#endregion

	#region	||======================= PUBLIC FUNCTIONS =======================||

	/// <summary>
	/// Returns max from the first PoolInfo entry with this kind, or 0 when none matches.
	/// </summary>
	public int GetObjectMax( ObjKind _kind )
	{
		for( int i=0, m=m_PoolInfo.Length; i<m; ++i )
		{
			if( m_PoolInfo[ i ].kind == _kind )
			{
				return m_PoolInfo[ i ].max;
			}
		}

		return 0;
	}

	public GameObject GetInstance( ObjKind _kind, Vector3 _pos, PhysicsMaterial2D _material, Color _color )
	{
		if( ObjKind.UNKNOWN == _kind )
		{
			return null;
		}

		// The kind must have a PoolInfo entry, or this dictionary lookup throws.
		GameObject[]	pool	= m_ObjectPool[ _kind ];

		// Scans in array order and takes the first inactive object, so low indices are reused
		// first.
		for( int i=0,m=pool.Length; i<m; ++i )
		{
			ReleaseQueue	release	= new ReleaseQueue( _kind, pool[ i ] );

			if( !pool[ i ].activeInHierarchy
			&&	!m_ReleaseQueue.Contains( release ) )
			{
				// Only draw pieces get the caller's colour and physics material; other kinds
				// ignore _color and _material.
				if( _kind == ObjKind.DRAW_OBJ )
				{
					SpriteRenderer	sprite	= pool[ i ].GetComponent<SpriteRenderer>();
					sprite.color			= _color;

					CircleCollider2D	col		= pool[ i ].GetComponent<CircleCollider2D>();
					col.sharedMaterial			= _material;
				}

				Transform	trans	= pool[ i ].transform;
				trans.position		= _pos;
				trans.rotation		= Quaternion.identity;
				
				pool[ i ].SetActive( true );
				return pool[ i ];
			}
		}

		return null;
	}

	/// <summary>
	/// The layer goes back to Default because callers may have moved the object to another layer
	/// while it was in use.
	/// </summary>
	public void ReleaseObject( ObjKind _kind, GameObject _obj )
	{
		if( _obj == null )
		{
			return;
		}

		GameObject	parent	= m_ObjectPoolParent[ _kind ];

		_obj.transform.parent	= parent.transform;

		int		layer	= LayerMask.NameToLayer( PhysicsDrawManagerScript.DEFAULT_DRAW_LAYER );
		_obj.layer		= layer;

		_obj.SetActive( false );
	}

	public void ReleaseObjectEnqueue( ObjKind _kind, GameObject _obj )
	{
		m_ReleaseQueue.Enqueue( new ReleaseQueue( _kind, _obj ) );
	}

	/// <summary>
	/// Returns every CHECK_OBJ to its parent, the Default layer and an inactive state, whether or
	/// not it was handed out.
	/// </summary>
	public void ClearCheckObject()
	{
		GameObject[]	objs	= m_ObjectPool[ ObjKind.CHECK_OBJ ];
		GameObject		parent	= m_ObjectPoolParent[ ObjKind.CHECK_OBJ ];

		for( int i=0, m=objs.Length; i<m; ++i )
		{
			objs[ i ].transform.parent	= parent.transform;
			int		layer	= LayerMask.NameToLayer( PhysicsDrawManagerScript.DEFAULT_DRAW_LAYER );
			objs[ i ].layer		= layer;

			objs[ i ].SetActive( false );
		}

	}

	#endregion

	public enum ObjKind
	{
		DRAW_OBJ,
		CHECK_OBJ,

		UNKNOWN
	}
	
}
