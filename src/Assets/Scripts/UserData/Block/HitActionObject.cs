//
// 当たり判定絵アニメーション
//  2017/12/17
//

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.lanvivia.physics.craft.define;


namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// Runtime side of HitActionData on a placed part. It colors the part by action type and,
	/// during the physics run, fires its action once on the first matching contact, then removes
	/// itself.
	/// </summary>
	public class HitActionObject : MonoBehaviour
	{
		[SerializeField] private HitActionData m_HitActionData;
		[SerializeField] private PhysicsParts m_Parts;
		[SerializeField] private Rigidbody2D m_Rigidbody;
		/// <summary>
		/// Set on the first matching hit and never cleared, so at most one action runs per
		/// component.
		/// </summary>
		private bool m_IsAction = false;

		/// <summary>
		/// Setting IsUse recolors the part at once.
		/// </summary>
		public bool IsUse{ get { return m_HitActionData.IsUse; } set { m_HitActionData.IsUse = value; ChangeColor (); } }
		public HIT_OBJECT_TYPE HitObjectType { get { return m_HitActionData.HitObjectType; } }
		public HIT_ACTION_TYPE HitActionType { get { return m_HitActionData.HitActionType; } }
		public MOVE_TYPE MoveType { get { return m_HitActionData.MoveType; } }

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{

		}

		public void Init( Dictionary<string, object> _json )
		{
			m_HitActionData = new HitActionData( _json );
			ChangeColor ();
			m_Parts = GetComponent<PhysicsParts>();
			m_Rigidbody = GetComponent<Rigidbody2D>();
			// Needs a Rigidbody2D on the same object, which PhysicsParts adds in Awake. The body
			// stays kinematic unless the move type is MOVE.
			m_Rigidbody.isKinematic = (m_HitActionData.MoveType != MOVE_TYPE.MOVE);
		}

		public void ChangeColor()
		{
			// A group colors all its member parts, while a single part colors only the first
			// sprite found among its children. A single part with IsUse false is left unchanged
			// here.
			if (this.CompareTag ("Q_Craft_Group")) {
				if (m_HitActionData.IsUse) {
					ChangeColorGroup ();
				} else {
					ReturnColorGroup ();
				}
			} else {
				if (m_HitActionData.IsUse) {
					SpriteRenderer _spriteRenderer = GetComponentInChildren<SpriteRenderer>();
					if (_spriteRenderer != null) {
						_spriteRenderer.color = GetChengedColor (m_HitActionData.HitActionType);
					}
				}
			}
		}

		/// <summary>
		/// KINEMATIC gives yellow, SCALE cyan and EXPLOSION orange; any other type gives white.
		/// </summary>
		private Color GetChengedColor( HIT_ACTION_TYPE _type )
		{
			Color ret = Color.white;
			switch (_type)
			{
			case HIT_ACTION_TYPE.KINEMATIC:			ret = Color.yellow;				break;
			case HIT_ACTION_TYPE.SCALE:				ret = Color.cyan;				break;
			case HIT_ACTION_TYPE.EXPLOSION:			ret = new Color (1f, 0.5f, 0f);	break;
			}
			return ret;
		}

		private void ChangeColorGroup()
		{
			// GetComponentsInChildren includes this object, but its group tag skips it. Clear
			// ranges, nested groups, undrawn parts and text are skipped as well.
			PhysicsParts[] _other = GetComponentsInChildren<PhysicsParts> ();
			Color ret = GetChengedColor (m_HitActionData.HitActionType);
			foreach (PhysicsParts _p in _other) {
				if (_p.CompareTag ("Q_Craft_ClearRange")) {
					continue;
				}
				if (_p.CompareTag ("Q_Craft_Group")) {
					continue;
				}
				if (_p.CompareTag ("Q_Craft_NotDraw")) {
					continue;
				}
				if (_p.CompareTag ("Q_Craft_TextObject")) {
					continue;
				}
				SpriteRenderer _spriteRenderer = _p.PrefabParts.GetComponent<SpriteRenderer> ();
				if (_spriteRenderer == null) {
					continue;
				}
				_spriteRenderer.color = ret;
			}
		}

		public void ReturnColorGroup()
		{
			// Each part recomputes its own color through PhysicsParts.ChangeColor, which leaves
			// alone parts whose hit action is still in use.
			PhysicsParts[] _other = GetComponentsInChildren<PhysicsParts> ();
			foreach (PhysicsParts _p in _other) {
				_p.ChangeColor ();
			}
		}

		public Dictionary<string, object> ConvertJson()
		{
			return m_HitActionData.ConvertJson ();
		}

		/// <summary>
		/// 当たり判定 物に触れたとき
		/// </summary>
		void OnCollisionEnter2D( Collision2D _coll )
		{
			if (CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS) {
				return;
			}

			// 当たり判定を使わないなら抜ける
			if (!m_HitActionData.IsUse) {
				return;
			}
			// Solid collisions serve the ALL, DRAW and PARTS types; AREA waits for trigger
			// contacts.
			if (m_HitActionData.HitObjectType == HIT_OBJECT_TYPE.AREA) {
				return;
			}
			CheckHitAction( _coll.gameObject );
		}

		/// <summary>
		/// 当たり判定　コライダー範囲に触れたとき
		/// </summary>
		void OnTriggerEnter2D( Collider2D _coll )
		{
			if (CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS) {
				return;
			}

			// 当たり判定を使わないなら抜ける
			if (!m_HitActionData.IsUse) {
				return;
			}
			// Trigger contacts serve only the ALL and AREA types. The object tested is the trigger
			// collider's parent, where the clear range's PhysicsParts is expected.
			if (m_HitActionData.HitObjectType == HIT_OBJECT_TYPE.PARTS) {
				return;
			}
			if (m_HitActionData.HitObjectType == HIT_OBJECT_TYPE.DRAW) {
				return;
			}

			// _colliderの親オブジェクトが指定されたタグなら当たり判定アニメが出る
			CheckHitAction( _coll.transform.parent.gameObject );
		}

		/// <summary>
		/// Repeats the enter check on every frame of overlap, so a trigger that was already
		/// overlapping when IsUse turned on still fires. m_IsAction stops repeats.
		/// </summary>
		void OnTriggerStay2D( Collider2D _coll )
		{
			if (CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS) {
				return;
			}

			// 当たり判定を使わないなら抜ける
			if (!m_HitActionData.IsUse) {
				return;
			}
			if (m_HitActionData.HitObjectType == HIT_OBJECT_TYPE.PARTS) {
				return;
			}
			if (m_HitActionData.HitObjectType == HIT_OBJECT_TYPE.DRAW) {
				return;
			}
			CheckHitAction( _coll.transform.parent.gameObject );
		}

		/// <summary>
		/// 衝突したオブジェクトがアニメーション判定に当てはまるか
		/// </summary>
		public void CheckHitAction( GameObject _obj )
		{
			if (m_IsAction) { return; }

			bool _flag = false;
			switch( m_HitActionData.HitObjectType) {
			case HIT_OBJECT_TYPE.ALL:
				// For ALL the checks short-circuit, so a draw object is accepted without looking
				// for PhysicsParts.
				_flag = CheckHitDraw (_obj) || CheckHitParts( _obj ) || CheckHitArea( _obj );
				break;
			case HIT_OBJECT_TYPE.DRAW:
				_flag = CheckHitDraw (_obj);
				break;
			case HIT_OBJECT_TYPE.PARTS:
				_flag = CheckHitParts( _obj );
				break;
			case HIT_OBJECT_TYPE.AREA:
				_flag = CheckHitArea( _obj );
				break;
			}
			if (!_flag) { return; }

			if (!m_IsAction) {
				m_IsAction = true;
				StartCoroutine( ActionWait());
			}
		}

		private IEnumerator ActionWait()
		{
			// The action runs one frame after the hit is detected.
			yield return null;
			switch (m_HitActionData.HitActionType) {
			case HIT_ACTION_TYPE.KINEMATIC:
				SetKinematic ();
				break;
			case HIT_ACTION_TYPE.SCALE:
				SetScale ();
				break;
			case HIT_ACTION_TYPE.EXPLOSION:
				SetExplosion ();
				break;
			}
		}

		private bool CheckHitDraw( GameObject _obj )
		{
			bool ret = 
				_obj.CompareTag ("Q_Craft_DrawSphere") ||
				_obj.CompareTag ("Q_Craft_draw_root");

			return ret;
		}

		private bool CheckHitParts( GameObject _obj )
		{
			if (_obj == null) { return false; }
			PhysicsParts _pp = _obj.GetComponent<PhysicsParts>();
			if (_pp == null) { return false; }
			bool ret = _pp.CompareTag( "Q_Craft_Parts" ) || _pp.CompareTag( "Q_Craft_ClearTarget" ) || _pp.CompareTag( "Q_Craft_Group" );
			return ret;
		}

		private bool CheckHitArea( GameObject _obj )
		{
			if (_obj == null) { return false; }
			PhysicsParts _pp = _obj.GetComponent<PhysicsParts>();
			if (_pp == null) { return false; }
			bool ret = _pp.CompareTag( "Q_Craft_ClearRange" );
			return ret;
		}

		private void SetKinematic()
		{
			// IsUse is cleared before recoloring so that PhysicsParts.ChangeColor, which skips
			// parts whose hit action is in use, restores the normal color.
			m_HitActionData.IsUse = false;
			if (m_Rigidbody != null) {
				m_Rigidbody.isKinematic = false;
			}
			if (m_Parts != null) {
				if (this.CompareTag ("Q_Craft_Group")) {
					ReturnColorGroup ();	
				} else {
					m_Parts.ChangeColor ();
				}
			}
			if (this.CompareTag ("Q_Craft_ClearTarget")) {
				// A released clear target asks GoalManager to begin checking for a clear.
				GoalManager.StartClearCheck ();
			}

			CheckElasticExtend ();
			// Destroy(this) removes only this component, leaving the part and its body in place.
			Destroy (this);
		}

		private void CheckElasticExtend()
		{
			// Each ElasticCordObject on this part or its children gets RenewalExtend once the body
			// is released.
			ElasticCordObject[] _obj = this.gameObject.GetComponentsInChildren <ElasticCordObject>();
			if (_obj != null && _obj.Length > 0) {
				foreach (ElasticCordObject _ec in _obj) {
					_ec.RenewalExtend ();
				}
			}
		}

		private void SetScale()
		{
			
			// HitAfterValue is a percentage: 150 gives 1.5, which turns a local scale of (2, 2, 1)
			// into (3, 3, 1.5), since all three axes are multiplied.
			float _value = (float)m_HitActionData.HitAfterValue / 100f;
			m_Parts.transform.localScale *= _value;
			if (m_HitActionData.MoveType == MOVE_TYPE.AFTER_MOVE) {
				m_Rigidbody.isKinematic = false;
			}
			m_HitActionData.IsUse = false;
			if (m_Parts != null) {
				if (this.CompareTag ("Q_Craft_Group")) {
					ReturnColorGroup ();	
				} else {
					m_Parts.ChangeColor ();
				}
			}

			Destroy (this);
		}

		private void SetExplosion()
		{
			// Releases the body only for AFTER_MOVE, then restores colors and removes the
			// component. No force is applied here.
			if (m_HitActionData.MoveType == MOVE_TYPE.AFTER_MOVE) {
				m_Rigidbody.isKinematic = false;
			}
			m_HitActionData.IsUse = false;
			if (m_Parts != null) {
				if (this.CompareTag ("Q_Craft_Group")) {
					ReturnColorGroup ();	
				} else {
					m_Parts.ChangeColor ();
				}
			}
		
			Destroy (this);

		}
			
	}
}
