//
// 当たり判定絵アニメーション
//  2017/12/17
//

using System.Collections.Generic;
using UnityEngine;
using jp.co.lanvivia.physics.craft.define;


namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// Serializable settings for what a part does when hit: which kind of object triggers it, which
	/// action runs, the scale percentage and when the body starts moving.
	/// </summary>
	[System.Serializable]
	public class HitActionData
	{
		[SerializeField] private bool m_IsUse;
		[SerializeField] private HIT_OBJECT_TYPE m_HitObjectType;
		[SerializeField] private HIT_ACTION_TYPE m_HitActionType;
		[SerializeField] private MOVE_TYPE m_MoveType;
		/// <summary>
		/// Percentage used by the SCALE action; 100 keeps the size.
		/// </summary>
		[SerializeField] private int m_HitAfterValue = 100;

		public HitActionData()
		{
			m_IsUse = false;
			m_HitObjectType = HIT_OBJECT_TYPE.ALL;
			m_HitActionType = HIT_ACTION_TYPE.KINEMATIC;
			m_HitAfterValue = 100;
			m_MoveType = MOVE_TYPE.MOVE;
		}

		/// <summary>
		/// A null dictionary gives the same defaults as the parameterless constructor. Otherwise,
		/// keys missing from the JSON leave false, each enum's zero value, and 100 for the scale.
		/// </summary>
		public HitActionData( Dictionary<string, object> _json )
		{
			if( _json == null)
			{
				m_IsUse = false;
				m_HitObjectType = HIT_OBJECT_TYPE.ALL;
				m_HitActionType = HIT_ACTION_TYPE.KINEMATIC;
				m_HitAfterValue = 100;
				m_MoveType = MOVE_TYPE.MOVE;
			}
			else
			{
				ParseFromJSON( _json );
			}
		}

		public bool IsUse { get { return m_IsUse; } set { m_IsUse = value; } }
		public HIT_OBJECT_TYPE HitObjectType { get { return m_HitObjectType; } }
		public HIT_ACTION_TYPE HitActionType { get { return m_HitActionType; } }
		public int HitAfterValue { get { return m_HitAfterValue; } }
		public MOVE_TYPE MoveType { get { return m_MoveType; } }

		public void UpDateData( bool _isUse , bool _isKinematic = false, HIT_OBJECT_TYPE _objType = HIT_OBJECT_TYPE.ALL , HIT_ACTION_TYPE _actonType = HIT_ACTION_TYPE.KINEMATIC , int _afterScale = 100 , MOVE_TYPE _moveType = MOVE_TYPE.MOVE )
		{
			m_IsUse = _isUse;
			m_HitObjectType = _objType;
			m_HitActionType = _actonType;
			m_HitAfterValue = _afterScale;
			m_MoveType = _moveType;
			// KINEMATIC always forces AFTER_MOVE, whatever move type was passed.
			if (m_HitActionType == HIT_ACTION_TYPE.KINEMATIC) {
				m_MoveType = MOVE_TYPE.AFTER_MOVE;
			}
		}

		public void ToJSON( Dictionary<string,object> _target )
		{
			// Dictionary.Add throws if a key is already in _target, so pass an empty dictionary,
			// as ConvertJson does.
			_target.Add("hit_action_use", m_IsUse);
			_target.Add("hit_object_type", (long)m_HitObjectType);
			_target.Add("hit_action_type", (long)m_HitActionType);
			_target.Add("hit_action_value", (long)m_HitAfterValue);
			_target.Add("hit_move_type", (long)m_MoveType);
		}

		public void ParseFromJSON( Dictionary<string,object> _json )
		{
			// Numbers must be boxed as long. A boxed int or double would throw
			// InvalidCastException when unboxed here.
			if (_json.ContainsKey( "hit_action_use" )) { m_IsUse = (bool)_json[ "hit_action_use" ]; } 
			if (_json.ContainsKey( "hit_object_type" )) { m_HitObjectType = (HIT_OBJECT_TYPE)(int)(long)_json[ "hit_object_type" ]; } 
			if (_json.ContainsKey( "hit_action_type" )) { m_HitActionType = (HIT_ACTION_TYPE)(int)(long)_json[ "hit_action_type" ]; } 
			if (_json.ContainsKey( "hit_action_value" )) { m_HitAfterValue = (int)(long)_json[ "hit_action_value" ]; } 
			if (_json.ContainsKey( "hit_move_type" )) { m_MoveType = (MOVE_TYPE)(int)(long)_json[ "hit_move_type" ]; } 
		}

		public Dictionary<string, object> ConvertJson()
		{
			Dictionary<string, object> ret = new Dictionary<string, object>();
			ToJSON( ret );
			return ret;
		}

	}
}
