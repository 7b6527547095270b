/*
 * Builds a physics scene from edit data through a single PartsManager instance that static methods
 * reach via m_Instance. The first Update starts loading the parts master data asynchronously.
 * LoadPhysicsPartsList clears old children, works out which part UUIDs are not loaded yet and
 * starts a coroutine that loads those assets into m_DeployedGameAssetList. The coroutine then
 * instantiates the DeployParts tree as PhysicsParts, sets up rigidbodies, hinges and elastic
 * cords, switches PlayMode to PHYSICS and starts the goal clear check. The m_IsLoadFail flag, set
 * when information or an asset is missing, stops loading and building until the next
 * LoadPhysicsPartsList.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.qcraft;
using jp.co.lanvivia.physics.craft;
using jp.co.lanvivia.physics.craft.define;

namespace jp.co.lanvivia.physics.craft
{
    public class PartsManager : MonoBehaviour
    {
		/// <summary>
		/// Set in Awake. The static accessors return false or null, or do nothing, while no
		/// instance exists.
		/// </summary>
		static PartsManager m_Instance		= null;
		public static bool IsStartRigidBodySleep
		{
			get
			{
				return (m_Instance != null) ? m_Instance.m_IsStartRigidBodySleep : false;
			}
			set
			{
				if( m_Instance == null )
				{
					return;
				}
				
				m_Instance.m_IsStartRigidBodySleep = value;
			}
		}
		[SerializeField]
		bool m_IsStartRigidBodySleep			= false;
		
		[SerializeField]
		GameObject m_PhysicsPartsYard			= null;
		/// <summary>
		/// Holds a reference on AssetLoadManager until OnDestroy releases it.
		/// </summary>
		GameAsset m_PartsMastarDataGameAsset	= null;
		CraftPartsMaster m_PartsMasterData		= null;
		public static CraftPartsMaster PartsMasterData
		{
			get
			{
				return (m_Instance != null) ? m_Instance.m_PartsMasterData : null;
			}
		}
		
		/// <summary>
		/// Stays true until the first Update runs Init, so Init runs only once.
		/// </summary>
		bool m_IsInit = true;
		bool m_IsLoadFail = false;
		/// <summary>
		/// Maps UUID to its loaded GameAsset. Each entry keeps a reference on AssetLoadManager
		/// until one of the Remove methods releases it.
		/// </summary>
		Dictionary<string, GameAsset> m_DeployedGameAssetList = new Dictionary<string, GameAsset>();
		
		void Awake()
		{
			m_Instance = this;
		}
		
		// Use this for initialization
		void Start( )
		{
		}
		
		void OnDestroy()
		{
			// 参照戻す
			var alm = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
			// References are released before alm.GC so that the master data and part assets can be
			// collected.
			alm.ReleaseAssetRef( m_PartsMastarDataGameAsset );
			
			// Deployしたパーツの参照を外す
			RemoveAllDeployGameAsset();
			alm.GC();
			
			Resources.UnloadUnusedAssets( );
		}
		
		// Update is called once per frame
		void Update()
		{
			if( m_IsInit )
			{
				Init( );
				return;
			}
		}
		
		/// <summary>
		/// 初回処理
		/// </summary>
		void Init( )
		{
			// The coroutine fills m_PartsMasterData over later frames, and GetPartsInformation
			// reads it.
			StartCoroutine(LoadPartsMasterData( ));
			// シーン変更しても入力を有効にする
			CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.LOAD_PHYSICS;
			
			m_IsInit = false;
		}
		
		/// <summary>
		/// アセットの非同期読み込み
		/// </summary>
		IEnumerator LoadAsset( string _uuid )
		{
			// A UUID already in the dictionary needs no reload. After any failure, every remaining
			// load in the pass exits at once.
			if( m_DeployedGameAssetList.ContainsKey( _uuid ) )
			{
				yield break;
			}
			if( m_IsLoadFail )
			{
				yield break;
			}
			
			// 情報を検索
			var partsInfo = GetPartsInformation( _uuid );
			if( partsInfo == null )
			{
				Debug.LogWarning( "Missing CraftPartsInformation UUID = " + _uuid );
				PhysicsPersonalManager.StartMissingInformationProcess( );
				m_IsLoadFail = true;
				yield break;
			}
			
			// 待機数が10以上だったら読み込まない
			while( jp.co.zenvelia.resman.res.AssetLoadManager.Instance.PendingQueueCount >= 10 )
			{
				yield return null;
			}
			
			// アセット読み込み
			var gameAsset = jp.co.zenvelia.resman.res.AssetLoadManager.Instance.GetAsset( partsInfo.parts );
			// Polls once per frame until the load finishes, then checks Result.
			while( ! gameAsset.Finished )
			{
				yield return null;
			}
			if( gameAsset.Result != jp.co.zenvelia.resman.res.GameAssetResult.SUCCESS )
			{
				Debug.LogWarning( "Missing Asset UUID = " + partsInfo.uuid );
				PhysicsPersonalManager.StartMissingAssetProcess( );
				m_IsLoadFail = true;
				yield break;
			}
			
			// Only successful loads are stored, so SetPhysicsPartsComponent finds only usable
			// assets.
			m_DeployedGameAssetList.Add( _uuid, gameAsset );
		}
		
		/// <summary>
		/// Also called recursively for group children. It returns null when there is no instance or
		/// after a load failure.
		/// </summary>
		public static PhysicsParts AddPhysicsParts( DeployParts _dp, Transform _parant )
		{
			if( m_Instance == null )
			{
				return null;
			}
			if( m_Instance.m_IsLoadFail )
			{
				return null;
			}
			
			PhysicsParts pp = m_Instance.SetPhysicsPartsComponent( _dp, _parant );
			
			return pp;
		}
		
		/// <summary>
		/// PhysicsPartsコンポーネントのセット
		/// Prefabなし（ハード上のPNG画像が消えた場合が該当）のケースも考慮しておくこと
		/// </summary>
		PhysicsParts SetPhysicsPartsComponent( DeployParts _dp, Transform _parant )
		{
			// The empty wrapper carries the PhysicsParts and the DeployParts transform, and the
			// prefab instance sits below it at local origin.
			var newParts = new GameObject( _dp.ObjectName );
			newParts.transform.SetParent( _parant );
			
			GameObject partsPrefab = null;
			// An empty UUID leaves partsPrefab null. A non-empty UUID must already be in
			// m_DeployedGameAssetList, because the dictionary indexer throws for a missing key.
			if( ! string.IsNullOrEmpty( _dp.Uuid ) )
			{
				var gameAsset = m_DeployedGameAssetList[_dp.Uuid];
				partsPrefab = UnityEngine.Object.Instantiate( gameAsset.Asset as GameObject ) as GameObject;
			}
			if( partsPrefab != null )
			{
				// UUIDを名前にセット
				partsPrefab.name = _dp.Uuid;
				
				// 共通親に設定
				partsPrefab.transform.SetParent( newParts.transform );
				
				// ローカルポジションを設定
				partsPrefab.transform.localPosition	= Vector3.zero;
				partsPrefab.transform.localScale	= Vector3.one;
			}
			
			// 子に向けて処理するのでコンポーネントは親にセットする
			var pp = newParts.AddComponent<PhysicsParts>( );
			pp.Settings( partsPrefab, _dp );
			
			// 色変更
			pp.ChangeColor();
			
			// ゴールエリアの場合は、子のタグがついたGameObjectから壁を取得するので、パーツの設定終了後に呼ぶ
			if( pp.CompareTag( "Q_Craft_ClearRange" ) )
			{
				// 壁を検知してしまうのでレイヤー変更
				pp.gameObject.layer = LayerMask.NameToLayer( "OtherLayer" );
				
				// The HitCheckWall goes on the prefab child. Its argument is true only when the
				// goal clear type equals CLEAR_TYPE.INRANGE.
				pp.PrefabParts.AddComponent<HitCheckWall>().SelectClearInRange( GoalManager.GetClearType() == (int)CLEAR_TYPE.INRANGE );
			}
			else
			if( pp.CompareTag( "Q_Craft_NotDraw" ) )
			{
				// 空のGameObjectなので描画はされない
				pp.gameObject.layer = LayerMask.NameToLayer( "QuestionLayer" );
			}
			else
			if( pp.CompareTag( "Q_Craft_TextObject" ) )
			{
				// テキストの割り当て
				// TextInitを呼ぶのはタグを判定しているのでPhysiscPartsの処理終了後に呼ぶ
				pp.TextInit( _dp.TextMessage );
				// 空のGameObjectだがテキストの表示をしたいのでOtherLayerに
				pp.gameObject.layer = LayerMask.NameToLayer( "OtherLayer" );
				// テキスト画像は中心に表示しない
				partsPrefab.transform.localPosition	= new Vector3( 0f, -0.2f, 0f );
			}
			else
			{
				// Any other tag gets the same layer as Q_Craft_NotDraw.
				pp.gameObject.layer = LayerMask.NameToLayer( "QuestionLayer" );
			}
			
			// グループリストがあるなら再帰呼び出し
			if( _dp.GroupList.Count > 0 )
			{
				// Each child is built under this part. A failure anywhere in the subtree returns
				// null up through every level.
				foreach( var groupParts in _dp.GroupList )
				{
					var child = AddPhysicsParts( groupParts, pp.transform );
					if( m_Instance.m_IsLoadFail )
					{
						return null;
					}
					
					// childがnullになるのはグループ子様態でドラッグしてParent入れ替えている時なので処理しない
					if( child == null )
					{
						continue;
					}
					// A child with an elastic cord connects that cord to this part and is not
					// added to GroupList.
					if( child.ElasticCord != null )
					{
						child.ElasticCord.ConnectCord( pp );
					}
					else
					{
						pp.GroupList.Add( child.gameObject );
					}
				}
				// Runs after the loop so that GroupList holds every child.
				if( pp.CompareTag( "Q_Craft_Group" ) )
				{
					pp.InitPhysicsGroup( );
				}
			}
			
			// TransfoemのSetterに代入すると、有効な値でないとエラーになるのでここにコードを書く
			_dp.SetTransformParam( newParts.transform, true );
			
			// エレキ終点がワイヤーと重なるとデバッグ用のテクスチャが貼られてしまうので初期化
			if( _dp.HitAction != null )
			{
				pp.SetHitAction( _dp.HitAction );
			}
			if( _dp.ElasticCord != null )
			{
				pp.SetElasticCord( _dp.ElasticCord, false ); // 位置移動でHitActionが呼び出されるのでこの順序
			}
			return pp;
		}
		
		/// <summary>
		/// オブジェクトと子のレイヤーを一括で変更する
		/// </summary>
		public static void SetNameToLayerAll( GameObject _obj, string _name )
		{
			// A null object is ignored. Only the object and its direct children change layer, not
			// deeper descendants.
			if( _obj == null )
			{
				return;
			}
			
			_obj.layer = LayerMask.NameToLayer( _name );
			foreach( Transform child in _obj.transform )
			{
				child.gameObject.layer = LayerMask.NameToLayer( _name );
			}
		}
		
		/// <summary>
		/// ソート済みのPhysicsParts一覧の読み込み
		/// </summary>
		public static void LoadPhysicsPartsList( Action _loadEndCallback = null )
		{
			if( m_Instance == null )
			{
				return;
			}
			// With no edit data, nothing is built and PlayMode falls back to CRAFT.
			if( PhysicsPersonalManager.EditData == null )
			{
				CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.CRAFT;
				return;
			}
			
			if( m_Instance.transform.childCount > 0 )
			{
				foreach( Transform child in m_Instance.transform )
				{
					// Destroy takes effect at the end of the frame, so the old children are only
					// scheduled for removal here.
					UnityEngine.Object.Destroy( child.gameObject );
				}
			}
			// Clears a failure from an earlier pass so that this load can proceed.
			m_Instance.m_IsLoadFail = false;
			
			// The UUID list is computed against the current dictionary, so only assets not loaded
			// yet are requested.
			m_Instance.StartCoroutine( m_Instance.AddPhysicsParts( GetNewLoadUUIDList( PhysicsPersonalManager.EditData.PartsList ), _loadEndCallback ) );
		}
		IEnumerator AddPhysicsParts( List<string> _newLoadList, Action _loadEndCallback )
		{
			// A missing yard marks the first pass. Assets are loaded one after another before any
			// part is built.
			if( m_PhysicsPartsYard == null )
			{
				m_PhysicsPartsYard = new GameObject( "PhysicsPartsYard" );
				// PhysicsManagerの親にセット
				m_PhysicsPartsYard.transform.SetParent( this.transform.parent );
				m_PhysicsPartsYard.transform.position = Vector3.zero;
				// 先にアセットを読み込む
				if( _newLoadList != null && _newLoadList.Count > 0 )
				{
					foreach( string uuid in _newLoadList )
					{
						yield return LoadAsset( uuid );
					}
				}
			}
			
			// ゴール条件のパース
			GoalManager.ParseFromJSON( PhysicsPersonalManager.EditData.GoalConditon );
			// 落下地点条件のパース
			FloorManager.ParseFromJSON( PhysicsPersonalManager.EditData.FloorConditon );
			
			// 再帰で子供も展開
			foreach( var dp in PhysicsPersonalManager.EditData.PartsList )
			{
				// On failure the coroutine stops here, so the yard stays active, the callback
				// never runs and PlayMode never becomes PHYSICS.
				AddPhysicsParts( dp, this.transform );
				if( m_IsLoadFail )
				{
					// 読み込み失敗した場合は以降の処理を実行しない
					yield break;
				}
			}
			m_PhysicsPartsYard.SetActive( false );

			// Waits one frame before the callback and the rigidbody pass.
			yield return null;

			// ロードが終わったことをコールバック
			if( _loadEndCallback != null )
			{
				_loadEndCallback( );
			}

			// 子のRigidbodyの参照を全部取りに行く
			foreach( Transform child in this.transform )
			{
				// 子が登録されている前提の処理
				var pp = child.GetComponent<PhysicsParts>( );
				if( pp == null )
				{
					// child が PhysicsParts を持っていなくても、 childは Transformを持っているので
					// 子の PhysicsParts だけ取得しようとするとNULLエラーが出る
					continue;
				}
				if( m_IsStartRigidBodySleep )
				{
					// The part stays frozen until the static SetRigidBodyParam is called.
					pp.PartsRigidbody.isKinematic = true;
				}
				else
				{
					pp.SetRigidBodyParam();
					
					// ヒンジジョイントは子供の生成が終わったタイミングで一括追加する
					pp.AddHingeAxis( );
				}
			}

			// 物理モードに変更
			GameObject[] objList = GameObject.FindGameObjectsWithTag( "Q_Craft_ElasticCord" );

			foreach( GameObject obj in objList )
			{
				var eco = obj.GetComponent<ElasticCordObject>( );
				if( eco == null )
				{
					continue;
				}
				// Only cords that pass CheckPossibleElastic get a line and a SpringJoint2D.
				if( eco.CheckPossibleElastic( ) )
				{
					eco.CreateLine();
					eco.SetSpringJoint2D();
				}
			}
			CraftStateManager.PlayMode = CraftStateManager.PLAY_MODE.PHYSICS;

			// For LEAVE conditions, if no object tagged Q_Craft_ClearTarget exists, the clear
			// check is never started.
			if( ( GoalManager.ClearCondition == CONDITION.LEAVE ) || ( GoalManager.ClearCondition == CONDITION.LEAVE_CONTINUE ) )
			{
				// 一度でも生成されたか？
				GameObject clearTarget = GameObject.FindGameObjectWithTag( "Q_Craft_ClearTarget" );
				// クリア対象がいない場合はクリアチェック中止
				if( clearTarget == null )
				{
					yield break;
				}
			}

			// ※配置チェック中にゴールチェックを行うと演出が崩れる可能性があるため2フレームスキップ
			yield return null;
			yield return null;
			
			// Starts only after the two frame skips above.
			GoalManager.StartClearCheck( );
		}
		
		/// <summary>
		/// 配置完了処理を行っているか
		/// </summary>
		public static bool IsPartsDeployed()
		{
			if( m_Instance == null )
			{
				return false;
			}
			
			// Any child counts, whether or not it has a PhysicsParts.
			return m_Instance.transform.childCount > 0;
		}
		
		/// <summary>
		/// PartsManagerのTransformを返す
		/// </summary>
		public static Transform GetTransform()
		{
			if( m_Instance == null )
			{
				return null;
			}
			return m_Instance.transform;
		}
		
		/// <summary>
		/// 物理パーツ達用の剛体設定
		/// </summary>
		public static void SetRigidBodyParam()
		{
			if( m_Instance == null )
			{
				return;
			}
			// Does nothing unless the start-sleep mode was on, because otherwise the load already
			// applied these settings. GetComponentsInChildren also reaches nested group parts,
			// unlike the load loop.
			if( ! m_Instance.m_IsStartRigidBodySleep )
			{
				return;
			}
			
			var ppArray = m_Instance.transform.GetComponentsInChildren<PhysicsParts>();
			foreach( var pp in ppArray )
			{
				pp.SetRigidBodyParam();
				
				// ヒンジジョイントは子供の生成が終わったタイミングで一括追加する
				pp.AddHingeAxis();
			}
		}
		
		// パーツ一覧を読み込む
		public static IEnumerator LoadPartsMasterData( )
		{
			// There is no null check on m_Instance here, so the manager must already be awake when
			// this runs.
			var ai = Resources.Load<AssetInformation>( "AssetInformation/CraftPartsMaster" );
			m_Instance.m_PartsMastarDataGameAsset = AssetLoadManager.Instance.GetAsset( ai );
			while( ! m_Instance.m_PartsMastarDataGameAsset.Available )
			{
				yield return null;
			}
			// The as cast gives null if the loaded asset is not a CraftPartsMaster.
			m_Instance.m_PartsMasterData = m_Instance.m_PartsMastarDataGameAsset.Asset as CraftPartsMaster;
		}
		
		public static void RemovePhysicsPartsYard()
		{
			if( m_Instance == null )
			{
				return;
			}
			if( m_Instance.m_PhysicsPartsYard == null )
			{
				return;
			}
			
			// Setting the field to null lets the next AddPhysicsParts pass create a new yard and
			// load assets again.
			Destroy( m_Instance.m_PhysicsPartsYard );
			m_Instance.m_PhysicsPartsYard = null;
		}
		
		/// <summary>
		/// AssetLoadManagerの参照を解除
		/// </summary>
		static void RemoveDeployGameAsset( string _uuid )
		{
			if( m_Instance == null )
			{
				return;
			}
			
			// キー存在チェック
			if( ! m_Instance.m_DeployedGameAssetList.ContainsKey( _uuid ) )
			{
				return;
			}
			
			// 子供も含めてオブジェクトを検索
			var ppList = new List<PhysicsParts>();
			ppList.AddRange( m_Instance.GetComponentsInChildren<PhysicsParts>() );
			var searchList = ppList.FindAll( ( parts ) =>
			{
				return parts.Uuid.Equals( _uuid );
			});
			// The reference is kept while any PhysicsParts under the manager still uses this UUID.
			if( searchList.Count > 0 )
			{
				return;
			}
			
			AssetLoadManager.Instance.ReleaseAssetRef( m_Instance.m_DeployedGameAssetList[_uuid] );
			
			// 参照を削除
			m_Instance.m_DeployedGameAssetList.Remove( _uuid );
		}
		
		/// <summary>
		/// AssetLoadManagerの参照を解除
		/// </summary>
		public static void RemoveAllDeployGameAsset( )
		{
			if( m_Instance == null )
			{
				return;
			}
			
			// The keys are copied first, because removing entries while enumerating Keys would
			// throw.
			var releaseList = new List<string>( );
			foreach( var key in m_Instance.m_DeployedGameAssetList.Keys )
			{
				// 読み込み失敗のケースもあるので全部消しに行く
				releaseList.Add( key );
			}
			foreach( var key in releaseList )
			{
				AssetLoadManager.Instance.ReleaseAssetRef( m_Instance.m_DeployedGameAssetList[key] );
				m_Instance.m_DeployedGameAssetList.Remove( key );
			}
			m_Instance.m_DeployedGameAssetList.Clear( );
		}
		
		/// <summary>
		/// 再帰でPhysicsPartsのリストを作成
		/// </summary>
		public static List<string> GetNewLoadUUIDList( List<DeployParts> _dpList )
		{
			// Returns null without an instance, so LoadPhysicsPartsList relies on its own instance
			// check.
			if( m_Instance == null )
			{
				return null;
			}
			
			// 読み込むアセットのUUIDリスト作成
			var addList = new List<string>();
			foreach( var dp in _dpList )
			{
				// An empty UUID on these three tags is replaced with a fixed UUID, written back
				// into the DeployParts, so the built-in asset is loaded and later found by
				// SetPhysicsPartsComponent.
				if( string.IsNullOrEmpty( dp.Uuid ) && dp.PartsTag.Equals( "Q_Craft_ClearRange" ) )
				{
					dp.Uuid = "239";
				}
				if( string.IsNullOrEmpty( dp.Uuid ) && dp.PartsTag.Equals( "Q_Craft_NotDraw" ) )
				{
					dp.Uuid = "240";
				}
				if( string.IsNullOrEmpty( dp.Uuid ) && dp.PartsTag.Equals( "Q_Craft_TextObject" ) )
				{
					dp.Uuid = "241";
				}
				if( ( ! string.IsNullOrEmpty( dp.Uuid ) ) && ( ! addList.Contains( dp.Uuid ) ) )
				{
					addList.Add( dp.Uuid );
				}
				
				if( dp.GroupList.Count <= 0 )
				{
					// 子供は居ないので処理終了
					continue;
				}
				// Example: A is "1" with children B "2" and C "1", and "2" is already deployed.
				// The recursive call returns ["1"], which is skipped because addList already holds
				// "1", so the result is ["1"] if "1" is not yet loaded.
				var childList = GetNewLoadUUIDList( dp.GroupList );
				foreach( var childUuid in childList )
				{
					if( addList.Contains( childUuid ) )
					{
						continue;
					}
					if( m_Instance.m_DeployedGameAssetList.ContainsKey( childUuid ) )
					{
						continue;
					}
					addList.Add( childUuid );
				}
			}
			
			// 配置済みに無いものだけを新しくロードするリスト
			var newLoadList = new List<string>();
			// Drops UUIDs already deployed, so the coroutine loads each new asset only once.
			foreach( var uuid in addList )
			{
				if( ! m_Instance.m_DeployedGameAssetList.ContainsKey( uuid ) )
				{
					newLoadList.Add( uuid );
				}
			}
			return newLoadList;
		}
		
		public static CraftPartsInformation GetPartsInformation( string _uuid )
	    {
			CraftPartsInformation info = null;
			// Reads PartsMasterData without a null check, so the master data must be loaded first.
			// The first match across categories is returned, or null if none matches.
			foreach( var categoryInfos in PartsMasterData.categories  )
			{
				info = categoryInfos.partsInformations.Find( ( _inf ) => ( _inf.uuid == _uuid ) );
				if( info != null )
				{
					break;
				}
			}
			return info;
	    }
	}
}
