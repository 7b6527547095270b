/*
 * Wraps one placed craft piece: it holds the settings copied from a DeployParts record, owns the
 * piece's Rigidbody2D and turns those settings into physics when the simulation starts. Settings
 * fills the fields, then SetRigidBodyParam and AddHingeAxis apply them to the body. GetDeployData
 * and GetDeployDataList turn the piece back into records. Groups and elastic cords are built by
 * moving member objects under this one and removing their own bodies, so the members move with
 * this body. While CraftStateManager is in PHYSICS mode, Update destroys pieces that have left the
 * play box and can no longer be seen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace jp.co.lanvivia.physics.craft
{
	public class PhysicsParts : MonoBehaviour
	{
		/// <summary>
		/// Visual child object: its SpriteRenderer is recolored, it is rotated for reversal, and it
		/// is shown or hidden for clear ranges and cords.
		/// </summary>
		[SerializeField] protected GameObject m_PrefabParts;
		[SerializeField] protected bool m_IsReversalX;
		[SerializeField] protected bool m_IsReversalY;
		[SerializeField] protected bool m_IsHinge;
		[SerializeField] protected TextMesh m_Text;
		[SerializeField] protected HitActionObject m_HitAction;
		[SerializeField] protected ElasticCordObject m_ElasticCord;
		[SerializeField] private  Rigidbody2D m_PartsRigidbody;
		[SerializeField] private string m_Uuid = string.Empty;
		[SerializeField] protected bool m_IsKinematic = true;
		/// <summary>
		/// Copied into Rigidbody2D.mass by SetRigidBodyParam. The Range attribute limits only the
		/// Inspector slider, not values set through Weight.
		/// </summary>
		[SerializeField ,Range (1.0f, 100.0f) ] protected float m_Weight = 1.0f;
		[SerializeField , Range (-1,1)] protected float m_GravityScale = 1f;
		[SerializeField] protected Vector2 m_HingeAnchor = Vector2.zero;
		/// <summary>
		/// Members of a group, or cords joined by ConnectCord. Entries may turn null once their
		/// objects are destroyed.
		/// </summary>
		[SerializeField] protected List<GameObject> m_GroupList = new List<GameObject>();

		public string Uuid { get { return m_Uuid; } set { m_Uuid = value; } }
		public bool IsKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		public float Weight { get { return m_Weight; } set { m_Weight = value; } }
		public float GravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }

		public GameObject PrefabParts { get { return m_PrefabParts; } }
		public bool IsReversalX { get { return m_IsReversalX; } }
		public bool IsReversalY { get { return m_IsReversalY; } }

		public bool IsHinge { get { return m_IsHinge; } set { m_IsHinge = value; } }
		public Vector2 HingeAnchor { get { return m_HingeAnchor; } set { m_HingeAnchor = value; } }
		public List<GameObject> GroupList { get { return m_GroupList; } }

		public string TextMessage
		{
			get
			{
				if (m_Text == null) {
					return string.Empty;
				}
				return m_Text.text;
			}
			set
			{
				if (m_Text == null) {
					return;
				}
				m_Text.text = value;
				// Each assignment reloads the same font from Resources that TextInit applies.
				m_Text.font = Resources.Load ("Font/FOT-RodinNTLGPro-DB") as Font;
			}
		}

		public HitActionObject HitAction { get { return m_HitAction; } }

		/// <summary>
		/// False when no hit action component is attached, so callers need no null check.
		/// </summary>
		public bool HitActionUse { get { if (m_HitAction == null) { return false; } return m_HitAction.IsUse; } }
		public ElasticCordObject ElasticCord { get { return m_ElasticCord; } }

		public Rigidbody2D PartsRigidbody { get { return m_PartsRigidbody; } }
		/// <summary>
		/// Reuses a Rigidbody2D already on the object or adds one. Either way the body starts
		/// kinematic, and SetRigidBodyParam later applies the stored settings.
		/// </summary>
		public void AddRigidbody()
		{
			if (m_PartsRigidbody != null) { return; }
			m_PartsRigidbody = this.gameObject.GetComponent<Rigidbody2D> ();
			if (m_PartsRigidbody == null) {
				m_PartsRigidbody = this.gameObject.AddComponent<Rigidbody2D> ();
			}
			m_PartsRigidbody.isKinematic = true;
		}

		public void RemoveRigidbody()
		{
			if (m_PartsRigidbody == null) { return; }
			// Destroy takes effect at the end of the frame, but the field is cleared at once so
			// later calls here see no body.
			Destroy( m_PartsRigidbody );
			m_PartsRigidbody = null;
		}

		private void Awake(){
			AddRigidbody ();
		}

		// Update is called once per frame
		void Update()
		{
			CheckFallLimit ();
		}

		/// <summary>
		/// 落下判定
		/// </summary>
		private void CheckFallLimit()
		{
			// Pieces are culled only during the physics run, never while editing.
			if (CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS) {
				return;
			}

			// 伸びすぎているジョイントの場合　視界に入ってたら描画モードになっても消えない
			ElasticCordObject[] _ec = this.GetComponentsInChildren<ElasticCordObject> ();
			// Any ElasticCordObject on this object or a child exempts the piece from culling.
			if (_ec == null || _ec.Length > 0) {
				return;
			}

			if (this.CompareTag ("Q_Craft_TextObject")) {
				// Text pieces are removed only when they are outside the play box and their mesh
				// is seen by no camera.
				if (!IsFieldOut ()) {
					return;
				}
				//  見えてなかったら破棄
				MeshRenderer _text = m_Text.GetComponent<MeshRenderer> ();
				if (_text != null) {
					if (!_text.isVisible) {
						Destroy (this.gameObject);
					}
				}
			}
			else if (this.CompareTag ("Q_Craft_Group")) {
				// A group survives while at least one member still exists. Destroyed objects
				// compare equal to null in Unity, so an empty or fully destroyed list removes the
				// group.
				foreach (GameObject _g in m_GroupList) {
					if (_g != null) {
						return;
					}
				}
				Destroy (this.gameObject);
			} 
			else if( m_PrefabParts != null ) {
				if (!IsFieldOut ()) {
					return;
				}
				//  見えてなかったら破棄
				SpriteRenderer _sp = m_PrefabParts.GetComponent<SpriteRenderer> ();
				if (_sp != null) {
					// Clear targets are never culled by this branch, even when off screen.
					if (!_sp.isVisible && !this.CompareTag  ("Q_Craft_ClearTarget")) {
						Destroy (this.gameObject);
					}
				}
			}
			else {
				//  見えてなかったら破棄
				Destroy (this.gameObject);
			}
		}

		/// <summary>
		/// The play box is x in [-25, 25] and y in [-50, 50] world units, bounds included. For
		/// example, (30, 0) and (0, -51) are out, while (25, 50) is in.
		/// </summary>
		private bool IsFieldOut(){
			if (this.transform.position.y > 50) {
				return true;
			}
			if (this.transform.position.y < -50) {
				return true;
			}
			if (this.transform.position.x > 25) {
				return true;
			}
			if (this.transform.position.x < -25) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// 設置したパーツ情報で設定する
		/// </summary>
		public void Settings( GameObject _prefab, DeployParts _dp )
		{
			m_PrefabParts = _prefab;

			this.Uuid = _dp.Uuid;
			this.IsKinematic = _dp.IsKinematic;
			this.Weight = _dp.Weight;
			this.GravityScale = _dp.GravityScale;
			this.UpdateReversal (_dp.IsReversalX, _dp.IsReversalY);
			this.IsHinge = _dp.IsHinge;
			this.HingeAnchor = _dp.CenterPoint;
			this.gameObject.tag = _dp.PartsTag;
		}
			
		public void SetRigidBodyParam()
		{
			if (m_PartsRigidbody == null) {
				return;
			}
			// A hinged piece must be dynamic to swing, so IsHinge overrides the kinematic flag.
			m_PartsRigidbody.isKinematic = (IsHinge ? false : m_IsKinematic);
			m_PartsRigidbody.mass = m_Weight;
			m_PartsRigidbody.gravityScale = m_GravityScale;
			// Group members lose their own bodies here, so only the group's body simulates them.
			if (this.tag == "Q_Craft_Group") {
				InitPhysicsGroup ();	// 物理演算スタート時に
			}
		}

		public void AddHingeAxis()
		{
			if (m_PartsRigidbody == null) {
				return;
			}
			// ヒンジ設定がない場合は帰る
			if (!IsHinge) {
				return;
			}

			// ヒンジ設定用の移動しない物体をつくる
			GameObject _axis = new GameObject (this.name + "_Axis");
			_axis.transform.SetParent (this.transform.parent);
			_axis.transform.localPosition = this.transform.localPosition;
			HingeJoint2D _hinge = this.gameObject.AddComponent<HingeJoint2D> ();
			_hinge.anchor = this.HingeAnchor;
			Rigidbody2D _rigidbody = _axis.AddComponent<Rigidbody2D> ();
			_rigidbody.isKinematic = true;
			_hinge.connectedBody = _rigidbody;

			if (m_PartsRigidbody != null) {
				m_PartsRigidbody.isKinematic = false;
			}
		}

		// DP取得
		public DeployParts GetDeployData()
		{
			DeployParts _dp = new DeployParts( this );
			return _dp;
		}

		/// <summary>
		/// Turns a group member into a stand-alone record. The world position replaces the local
		/// one, the group's rotation is added, and its scale is multiplied per axis: a member scale
		/// of (1, 2, 1) in a group scaled (2, 2, 1) gives (2, 4, 1).
		/// </summary>
		public DeployParts GetDeployDataGlobal( Vector3 _rot , Vector3 _scale )
		{
			DeployParts _dp = GetDeployData();
			_dp.Position = this.transform.position;
			_dp.Rotation += _rot;
			_dp.Scale = new Vector3 (_dp.Scale.x * _scale.x, _dp.Scale.y * _scale.y, _dp.Scale.z * _scale.z);
			return _dp;
		}

		public List<DeployParts> GetDeployDataList()
		{
			// グループの展開
			List<DeployParts> _list = new List<DeployParts> ();
			// A temporary group expands into one record per member that has PhysicsParts. Any
			// other piece yields a single record.
			if (this.CompareTag ("Q_Craft_GroupTemp")) {
				Vector3 _rot = this.transform.localRotation.eulerAngles;
				Vector3 _scale = this.transform.localScale;
				foreach (GameObject _g in GroupList) {
					PhysicsParts _p = _g.GetComponent<PhysicsParts> ();
					if (_p == null) {
						continue;
					}
					_list.Add (_p.GetDeployDataGlobal( _rot, _scale ));
				}
			} else {
				_list.Add (GetDeployData ());
			}
			return _list;
		}

		public void ChangeColor()
		{
			// While a hit action is in use, its color is left in place.
			if (HitActionUse) {
				return;
			}

			if (m_PrefabParts == null) {
				return;
			}
			SpriteRenderer _spriteRenderer = m_PrefabParts.GetComponent<SpriteRenderer>();
			if( _spriteRenderer == null ) {
				return;
			}
			if (this.CompareTag ("Q_Craft_ClearTarget")) {
				_spriteRenderer.color = Color.magenta;
			}
			if (this.CompareTag ("Q_Craft_Parts")) {
				_spriteRenderer.color = Color.white;
			}
			if (this.CompareTag ("Q_Craft_ClearRange")) {
				UseClearRange( (this.CompareTag ("Q_Craft_ClearRange")? true : false));
			}
		}

		protected virtual void UseClearRange( bool _flag ) {
			if (!this.CompareTag ("Q_Craft_ClearRange")) {
				return;
			}
			m_PrefabParts.SetActive( _flag );
		}

		/// <summary>
		/// A 180° turn about X flips the visual upside down, and one about Y mirrors it. The flags
		/// are stored first so GetDeployData sees them. The method always returns true.
		/// </summary>
		public virtual bool UpdateReversal( bool _reversalX, bool _reversalY )
		{
			m_IsReversalX = _reversalX;
			m_IsReversalY = _reversalY;
			float _rotateX = (m_IsReversalX? 180f: 0f);
			float _rotateY = (m_IsReversalY? 180f: 0f);
			if (this.CompareTag ("Q_Craft_TextObject")) {
				// テキストオブジェクトの場合 親の回転に関係なく回転値は０
				// 鏡文字(底辺が親と連結していない方）からの座標移動で回転させる
				m_Text.transform.localPosition = new Vector3 (0, (m_IsReversalX? 0.185f:-0.185f), 0);
				m_Text.transform.localRotation = Quaternion.Euler (_rotateX, _rotateY, 0f);
			} else if (m_PrefabParts != null) {
				m_PrefabParts.transform.localRotation = Quaternion.Euler (_rotateX, _rotateY, 0f);
			}
			return true;
		}

		public void InitPhysicsGroup()
		{
			// Retags the object as a live group. Each member is then moved under it and loses its
			// body, so its colliders act on this object's Rigidbody2D. Nested groups are expanded
			// the same way, recursively.
			this.gameObject.tag = "Q_Craft_Group";
			foreach (GameObject _g in m_GroupList) {
				PhysicsParts _pp = _g.GetComponent<PhysicsParts> ();
				if (_pp == null) {
					continue;
				}
				_pp.transform.SetParent( this.transform );
				_pp.RemoveRigidbody ();
				if (_pp.tag == "Q_Craft_Group") {
					_pp.InitPhysicsGroup ();
				}
			}
		}

		public void TextInit( string _text )
		{
			// インスタンス
			if (!this.gameObject.CompareTag ("Q_Craft_TextObject")) {
				return;
			}
			// Finds the TextMesh among the children and gives its renderer the font's material.
			// The child's BoxCollider2D is switched off.
			m_Text = this.gameObject.GetComponentInChildren<TextMesh>();
			m_Text.text = _text;
			m_Text.font = Resources.Load ("Font/FOT-RodinNTLGPro-DB") as Font;
			m_Text.GetComponent<MeshRenderer> ().material = m_Text.font.material;
			m_Text.GetComponent<BoxCollider2D> ().enabled = false;
		}

		public void SetHitAction( Dictionary<string, object> _json )
		{
			// A null dictionary removes any hit action and restores the normal color. Otherwise an
			// existing component is reused and reinitialised.
			if (_json == null) {
				if (m_HitAction != null) {
					Destroy(m_HitAction);
					m_HitAction = null;
				}
				ChangeColor ();
				return;
			}
			if (m_HitAction == null) {
				m_HitAction = this.gameObject.AddComponent<HitActionObject>();
			}
			m_HitAction.Init( _json );
		}

		public void SetElasticCord( Dictionary<string, object> _json , bool _isViewFrame )
		{
			if (_json == null) {
				return;
			}
			if (m_ElasticCord == null) {
				m_ElasticCord = this.gameObject.AddComponent<ElasticCordObject>();
			}
			m_ElasticCord.Init( _json );
			// The visual is hidden once the cord is connected; otherwise it is shown only when
			// _isViewFrame is true.
			m_PrefabParts.SetActive( m_ElasticCord.IsConnected? false: _isViewFrame );
		}

		public void ConnectCord( PhysicsParts _pp )
		{
			// Only cord pieces are joined. After the new cord is added, every listed member is
			// moved under this piece and loses its body again, not just the new one.
			if (!_pp.CompareTag ("Q_Craft_ElasticCord")) { return; }

			m_GroupList.Add (_pp.gameObject);
			foreach (GameObject _g in m_GroupList) {
				PhysicsParts _physicsParts = _g.GetComponent<PhysicsParts> ();
				if (_physicsParts == null) {
					continue;
				}
				_physicsParts.transform.SetParent (this.transform);
				_physicsParts.RemoveRigidbody ();
			}
		}



	}
}
