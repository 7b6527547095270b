/*
 * Links two game objects with an elastic cord: each end keeps a reference to the other, and the
 * end whose data has LinkParant set draws a LineRenderer between them and can own a SpringJoint2D
 * on its parent rigidbody. Init builds the data from a JSON dictionary and looks up the partner by
 * name, while Update retries that lookup and the cord setup every frame and moves the line
 * endpoints. Width and spring values are written to both ends so the pair stays in step.
 * CheckPossibleElastic destroys the cord object when either end is unconnected or both ends share
 * one rigidbody.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class ElasticCordObject : MonoBehaviour
	{

		[SerializeField]
		private ElasticCordData	m_ElasticCordData;

		[SerializeField]
		private ElasticCordObject m_LinkObject;

		[SerializeField]
		private SpringJoint2D	m_SpringJoint2D;

		[SerializeField]
		private LineRenderer m_LineRenderer;

		[SerializeField]
		private PhysicsParts m_Parts;

		/// <summary>
		/// Set true by CreateLine and cleared by RemoveLine; while false, Update keeps calling
		/// SetCord every frame.
		/// </summary>
		[SerializeField]
		private bool m_IsInstalledCord;

		/// <summary>
		/// Set only by ConnectCord, and checked on both ends by CheckPossibleElastic.
		/// </summary>
		[SerializeField]
		private bool m_IsConnected;

		public ElasticCordObject ()
		{
		}

		public ElasticCordObject LinkObject
		{
			get { return this.m_LinkObject; }
		}

		public PhysicsParts Parts
		{
			get { return this.m_Parts; }
		}

		public bool IsConnected
		{
			get { return this.m_IsConnected; }
		}

		void Start ()
		{
		}

		void Update ()
		{
			// リンクオブジェクトが見つかっていない場合検索実施
			if (m_LinkObject == null)
			{
				// On each failed lookup, SearchLinkObject removes any line this end holds.
				this.SearchLinkObject ();
			}
			// ロープを設置する場合でロープが設置されていない場合設置
			if (m_IsInstalledCord == false)
			{
				this.SetCord();
			}
			// ラインレンダラーがあってロープが設置できている場合
			if (m_LineRenderer != null && m_LinkObject != null)
			{
				// The endpoints are placed at z 0 every frame, replacing the z that CreateLine
				// set.
				m_LineRenderer.SetPosition(0, new Vector3(this.transform.position.x, this.transform.position.y, 0));
				m_LineRenderer.SetPosition(1, new Vector3(m_LinkObject.transform.position.x, m_LinkObject.transform.position.y, 0));
			}
		}

		private void SearchLinkObject()
		{
			if (this.m_ElasticCordData == null)
			{
				this.RemoveLine ();
				return;
			}
			// True when the name is null or empty, so there is nothing to search for.
			if( string.IsNullOrEmpty (this.m_ElasticCordData.LinkObjectName) != false )
			{
				this.RemoveLine ();
				return;
			}
			// ここまで来たら連結先の名前が記されている
			GameObject go = GameObject.Find (this.m_ElasticCordData.LinkObjectName);
			if (go == null)
			{
				this.RemoveLine ();
				return;
			}
			// 同じオブジェクトが見つかった場合
			ElasticCordObject obj = go.GetComponent<ElasticCordObject> ();
			if (obj == null)
			{
				this.RemoveLine ();
				return;
			}
			m_LinkObject = obj;
		}

		private void RemoveLine()
		{
			if( m_LineRenderer != null )
			{
				// Only the LineRenderer component is destroyed, not the game object. Clearing the
				// installed flag lets SetCord build the line again later.
				GameObject.Destroy( m_LineRenderer );
				m_LineRenderer = null;
				m_IsInstalledCord = false;
			}
		}

		public void Init( System.Collections.Generic.Dictionary<string, object> _json )
		{
			// Any existing data is replaced. Parts is taken from this same game object.
			this.m_ElasticCordData = new ElasticCordData (_json);
			this.m_Parts = this.gameObject.GetComponent<PhysicsParts>();
			// 名前が設定されていなければ連結先検索しない
			if( string.IsNullOrEmpty (this.m_ElasticCordData.LinkObjectName) != false )
			{
				return;
			}
			// 同じオブジェクトを検索
			GameObject go = GameObject.Find (this.m_ElasticCordData.LinkObjectName);
			if (go == null)
			{
				return;
			}
			// 同じオブジェクトが見つかった場合
			ElasticCordObject obj = go.GetComponent<ElasticCordObject> ();
			if (obj == null)
			{
				return;
			}
			// Only this end's reference is set here; the partner points back once SetCord runs on
			// the owning end.
			this.UpdateLinkObject ( obj );
			// 履歴モードの場合はロープの太さを反映する
			if( CraftStateManager.PlayMode == CraftStateManager.PLAY_MODE.HISTORY )
			{
				// LineThick is an int, so the int overload runs and the stored thickness is
				// applied to both ends.
				this.UpDateLineWidth ( this.m_ElasticCordData.LineThick );
			}
		}

		public void UpdateLinkObject( ElasticCordObject _obj )
		{
			m_LinkObject = _obj;
			// 連結ロープデータがない場合は相手から生成する
			if (m_ElasticCordData == null)
			{
				// With no data of its own, this end copies the partner's settings. Otherwise this
				// end's extend and shrink values overwrite both ends through UpdateSpring. Either
				// way, the link name is then set to the partner's name.
				m_ElasticCordData = new ElasticCordData (_obj.ConvertJson ());
			}
			else
			{
				// 伸縮値をリンクオブジェクトに対しても伝える
				m_LinkObject.UpdateSpring(m_ElasticCordData.ExtendValue,
					m_ElasticCordData.ShrinkValue);
			}
			// リンクオブジェクト名をデータに設定する
			this.m_ElasticCordData.LinkObjectName = this.m_LinkObject.name;
		}

		/// <summary>
		/// _scale is a change in width units. For example, LineThick 20 gives 0.2, and adding 0.05
		/// gives 0.25, stored as 25. LineThick 95 plus 0.1 is clamped to 1, stored as 100. Stored
		/// values stay between 1 and 100.
		/// </summary>
		public void UpDateLineWidth( float _scale )
		{
			// ロープの太さを取得
			float value = this.m_ElasticCordData.LineThick / 100f;
			// 変化量を加算
			value += _scale;
			// 1.0未満の場合はそのまま
			value = Mathf.Min (value, 1f);
			// 0.01f以上の場合はそのまま
			value = Mathf.Max (value, 0.01f);
			// 保存用に整数値へ変換
			int convertInt = Mathf.FloorToInt (value * 100f);
			// 自身にロープがある場合
			if( this.m_ElasticCordData.LinkParant )
			{
				// The owning end makes sure its line exists before the width is set.
				if( m_IsInstalledCord == false )
				{
					SetCord();
				}
				// ロープの太さ数値を変更
				m_LineRenderer.SetWidth (value, value);
			}
			this.m_ElasticCordData.LineThick = convertInt;
			// 相手にロープがある場合
			if( this.m_LinkObject.m_ElasticCordData.LinkParant )
			{
				if( m_LinkObject.m_IsInstalledCord == false )
				{
					m_LinkObject.SetCord ();
				}
				if( this.m_LinkObject.m_LineRenderer != null )
				{
					this.m_LinkObject.m_LineRenderer.SetWidth (value, value);
				}
			}
			this.m_LinkObject.m_ElasticCordData.LineThick = convertInt;
		}

		/// <summary>
		/// _thick is in hundredths and is not clamped; 30 gives a width of 0.3.
		/// </summary>
		public void UpDateLineWidth( int _thick )
		{
			// ロープの太さを取得
			float value = _thick / 100f;
			// 自身にロープがある場合
			if( this.m_ElasticCordData.LinkParant )
			{
				if( m_IsInstalledCord == false )
				{
					SetCord();
				}
				// ロープの太さ数値を変更
				m_LineRenderer.SetWidth (value, value);
			}
			this.m_ElasticCordData.LineThick = _thick;
			// 相手にロープがある場合
			if( this.m_LinkObject.m_ElasticCordData.LinkParant )
			{
				if( m_LinkObject.m_IsInstalledCord == false )
				{
					m_LinkObject.SetCord ();
				}
				if( this.m_LinkObject.m_LineRenderer != null )
				{
					this.m_LinkObject.m_LineRenderer.SetWidth (value, value);
				}
			}
			this.m_LinkObject.m_ElasticCordData.LineThick = _thick;
		}

		public void UpdateSpring( int _extend, int _shrink )
		{
			m_ElasticCordData.ExtendValue = _extend;
			m_ElasticCordData.ShrinkValue = _shrink;
			// This end is always updated; the partner is mirrored only when it is known.
			if (m_LinkObject == null)
			{
				return;
			}
			m_LinkObject.m_ElasticCordData.ExtendValue = _extend;
			m_LinkObject.m_ElasticCordData.ShrinkValue = _shrink;
		}

		public void SetLinkParant( bool _flag )
		{
			m_ElasticCordData.LinkParant = _flag;
		}

		/// <summary>
		/// Only the owning end draws. If a line is already installed, only its width is refreshed.
		/// Otherwise the partner is told about this end first, and the line is drawn only in craft
		/// or history mode.
		/// </summary>
		public void SetCord()
		{
			if (m_ElasticCordData == null)
			{
				return;
			}
			// ロープ設定がない場合なにもしない
			if (m_ElasticCordData.LinkParant == false)
			{
				return;
			}
			// 既にロープが設置されている場合は太さのみ更新する
			if( m_IsInstalledCord && m_LineRenderer != null )
			{
				float value = this.m_ElasticCordData.LineThick / 100f;
				this.m_LineRenderer.SetWidth (value, value);
				return;
			}
			// リンクオブジェクトがない場合は致し方なく処理終了
			if (m_LinkObject == null)
			{
				return;
			}
			// 相手側にこちらがリンクしていることを伝える
			this.m_LinkObject.UpdateLinkObject (this);
			// クラフトモードか履歴モードの場合は線を描く
			if( CraftStateManager.PlayMode == CraftStateManager.PLAY_MODE.CRAFT
				|| CraftStateManager.PlayMode == CraftStateManager.PLAY_MODE.HISTORY )
			{
				CreateLine ();
			}
		}

		public bool CheckPossibleElastic()
		{
			// 自身が接続されているか
			if (IsConnected == false)
			{
				// 接続されていない場合は無効
				InvalidElastic ();
				return false;
			}
			// 連結先がなければ無効
			if (m_LinkObject == null)
			{
				this.InvalidElastic ();
				return false;
			}
			// 連結先が接続されているか
			if (m_LinkObject.IsConnected == false)
			{
				// 接続されていない場合は無効
				this.InvalidElastic ();
				return false;
			}
			// 自分と連結先が直接繋がってないか確認
			Rigidbody2D rb = this.GetComponentInParent<Rigidbody2D>();
			Rigidbody2D mate_rb = m_LinkObject.GetComponentInParent<Rigidbody2D>();
			if (rb == mate_rb)
			{
				InvalidElastic ();
				return false;
			}
			return true;
		}

		private void InvalidElastic()
		{
			// 無効なロープが発見されたら強制削除
			if( this.m_LineRenderer != null )
			{
				GameObject.Destroy (m_LineRenderer);
			}
			// バネが作成されている場合
			if( this.m_SpringJoint2D != null )
			{
				GameObject.Destroy (m_SpringJoint2D);
			}
			// Destroying the game object removes its own components too, but the joint sits on the
			// parent rigidbody's object, so it is destroyed separately.
			GameObject.Destroy (this.gameObject);
		}

		public void CreateLine()
		{
			// 連結ロープ情報がなくなっていたらなにもしない
			if( this.m_ElasticCordData.LinkParant == false)
			{
				// With no rope ownership, the cord is marked installed so Update stops retrying.
				this.m_IsInstalledCord = true;
				return;
			}
			float zPos = 0f;
			if( CraftStateManager.PlayMode == CraftStateManager.PLAY_MODE.PHYSICS )
			{
				// In physics mode the line starts at z 1.
				zPos = 1f;
			}
			if( this.m_LineRenderer == null )
			{
				this.m_LineRenderer = this.gameObject.AddComponent<LineRenderer>();
			}
			this.m_LineRenderer.material = Resources.Load ("Material/ElasticCord") as Material;
			this.m_LineRenderer.SetPosition (0, new Vector3 (this.transform.position.x, this.transform.position.y, zPos));
			this.m_LineRenderer.SetPosition (1, new Vector3 (this.m_LinkObject.transform.position.x, this.m_LinkObject.transform.position.y, zPos));
			float value = this.m_ElasticCordData.LineThick / 100f;
			this.m_LineRenderer.SetWidth (value, value);
			this.m_IsInstalledCord = true;
		}

		//　バネの生成
		public void SetSpringJoint2D()
		{
			if( this.m_ElasticCordData == null )
			{
				return;
			}
			// ロープ設定がない場合なにもしない
			if( this.m_ElasticCordData.LinkParant == false )
			{
				return;
			}
			Rigidbody2D rigidbody = this.gameObject.GetComponentInParent<Rigidbody2D> ();
			if( m_SpringJoint2D == null)
			{
				// The joint goes on the parent rigidbody's object and is reused if it already
				// exists.
				m_SpringJoint2D = rigidbody.gameObject.AddComponent<SpringJoint2D>();
			}
			m_SpringJoint2D.anchor = Vector2.zero;
			m_SpringJoint2D.connectedAnchor = Vector2.zero;
			m_SpringJoint2D.connectedBody = m_LinkObject.GetComponentInParent<Rigidbody2D> ();
			PhysicsParts pp1 = rigidbody.GetComponent<PhysicsParts>();
			PhysicsParts pp2 = m_SpringJoint2D.connectedBody.GetComponent<PhysicsParts> ();
			m_SpringJoint2D.frequency = GetFrequemcy (pp1, pp2);
			m_SpringJoint2D.autoConfigureConnectedAnchor = false;
			m_SpringJoint2D.autoConfigureDistance = false;
			float dist = m_SpringJoint2D.distance;
			// The shrink percentage shortens the rest distance: distance 2 with ShrinkValue 25
			// gives 2 - 0.5 = 1.5.
			dist -= (dist * (m_ElasticCordData.ShrinkValue / 100f));
			m_SpringJoint2D.distance = dist;
			// Zero damping and enabled collision between the two bodies.
			m_SpringJoint2D.dampingRatio = 0;
			m_SpringJoint2D.enableCollision = true;
		}

		//　周波数の生成
		private float GetFrequemcy( PhysicsParts _pp1, PhysicsParts _pp2 )
		{
			// The base frequency falls as ExtendValue rises: ExtendValue 40 gives 6 - 2 = 4.
			float retFrequenc = 6f - (m_ElasticCordData.ExtendValue / 20f);
			if( _pp1.PartsRigidbody.isKinematic == _pp2.PartsRigidbody.isKinematic )
			{
				// When both kinematic flags match and both parts have a cord, the base value is
				// returned with no scaling or clamping.
				if( _pp1.ElasticCord != null && _pp2.ElasticCord != null )
				{
					return retFrequenc;
				}
			}
			// The weight comes from the non-kinematic part, with pp1 checked first. Weight 21
			// gives (101 - 21) / 80 = 1, so the value is unchanged; weight 61 gives 0.5, so 4
			// becomes 2. The result is clamped to the range 0.3 to 6.
			float weight = 1f;
			if( _pp1.PartsRigidbody.isKinematic == false )
			{
				weight = _pp1.Weight;
			}
			else
			{
				weight = _pp2.Weight;
			}
			float wResult = 101-weight;
			wResult /= 80f;
			retFrequenc *= wResult;
			retFrequenc = Mathf.Min (retFrequenc, 6f);
			retFrequenc = Mathf.Max (retFrequenc, 0.3f);
			return retFrequenc;
		}

		public void RenewalExtend()
		{
			// 自身がロープ保有者でなければ、リンク先で更新する
			if( this.m_ElasticCordData.LinkParant == false )
			{
				if( this.LinkObject != null )
				{
					this.LinkObject.RenewalExtend ();
				}
				return;
			}
			// The joint sits on the rigidbody's object, so these are the same two parts that
			// SetSpringJoint2D used.
			PhysicsParts pp1 =  this.m_SpringJoint2D.GetComponent<PhysicsParts>();
			PhysicsParts pp2 = m_SpringJoint2D.connectedBody.GetComponent<PhysicsParts> ();
			m_SpringJoint2D.frequency = GetFrequemcy (pp1, pp2);
		}

		public ElasticCordData GetElasticCordData()
		{
			return this.m_ElasticCordData;
		}

		public System.Collections.Generic.Dictionary<string,object> ConvertJson()
		{
			return m_ElasticCordData.ConvertJson ();
		}

		/// <summary>
		/// Registers this part with the other part, hides this part's PrefabParts object, and marks
		/// the end as connected for CheckPossibleElastic.
		/// </summary>
		public void ConnectCord( PhysicsParts _connectParts )
		{
			PhysicsParts thisParts = this.GetComponent<PhysicsParts>();
			_connectParts.ConnectCord (thisParts);
			thisParts.PrefabParts.SetActive (false);
			m_IsConnected = true;
		}
	}
}
