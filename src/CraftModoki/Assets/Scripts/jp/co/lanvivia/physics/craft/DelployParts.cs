/*
 * Holds one craft part's saved state as integers scaled by 1000 and converts it to and from nested
 * string-keyed dictionaries. A part is captured from a live PhysicsParts through the constructor,
 * which copies its tag, name, transform, physics settings and grouped children. ParseFromJsonArray
 * rebuilds parts by filling fresh instances from dictionaries. Every float property goes through
 * ConvertFloatToInt and ConvertIntToFloat, so all values share the same ×1000 fixed-point step.
 * ToJsonArray and ToJSON recurse through the group list, so a part serializes together with all
 * its nested group members, and SetTransformParam later applies the stored transform to a
 * Transform.
 */
using System.Collections.Generic;
using UnityEngine;
namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// 組み立てパーツ情報のセーブデータ用クラス
	/// </summary>
	public class DeployParts
	{
		///===============================
		//	定数	
		///===============================

		/// <summary>
		/// 現在のデータバージョン
		/// </summary>
		private const int NOW_DATA_VER = 1;

		///===============================
		//	フィールド	
		///===============================

		//データバージョン
		private int m_DataVer;
		//パーツタグ
		private string m_PartsTag = string.Empty;
		//名前
		private string m_Name = string.Empty;
		//UUID
		private string m_Uuid = string.Empty;
		//Ｘ座標
		private int m_PosX;
		//Ｙ座標
		private int m_PosY;
		//回転（Ｘ）
		private int m_RotX;
		//回転（Ｙ）
		private int m_RotY;
		//回転（Ｚ）
		private int m_RotZ;
		//拡縮（Ｘ）
		private int m_ScaleX = 1000;
		//拡縮（Ｙ）
		private int m_ScaleY = 1000;
		//拡縮（Ｚ）
		private int m_ScaleZ = 1000;
		//リジットボディモード				
		private bool m_IsKinematic = false;
		//重さ
		private int m_Weight = 1000;
		//重力比率
		private int m_GravityScale = 1000;
		//反転状態（Ｘ）
		private bool m_IsReversalX = false;
		//反転状態（Ｙ）
		private bool m_IsReversalY = false;
		//ヒンジ設定フラグ				
		private bool m_IsHinge = false;
		//ヒンジ中心点Ｘ座標
		private int m_CenterPointX = 0;
		//ヒンジ中心点Ｙ座標
		private int m_CenterPointY = 0;
		//グループリスト
		private List<DeployParts> m_GroupList = new List<DeployParts> ();
		//テキストメッセージ内容
		private string m_Text = string.Empty;
		//物理挙動時アクション設定
		private System.Collections.Generic.Dictionary<string, object> m_HitAction = null;
		//伸縮ロープ設定
		private System.Collections.Generic.Dictionary<string, object> m_ElasticCord = null;

		///===============================
		//	メソッド	
		///===============================

		//----------------------------
		// コンストラクタ
		//----------------------------

		/// <summary>
		/// インスタンス
		/// </summary>
		public DeployParts ()
		{
		}

		//----------------------------
		// コンストラクタ
		//----------------------------

		/// <summary>
		/// インスタンス
		/// </summary>
		public DeployParts (PhysicsParts _pp)
		{
			// Copies all state from the live part, including its grouped children. SetParam
			// appends those children to m_GroupList, which the field initializer has already
			// created empty.
			this.SetParam (_pp);
		}

		//----------------------------
		// BAT依存プロパティ
		//----------------------------

		///===========================================
		/// BAT依存プロパティ：パーツタグ
		///===========================================
		public string PartsTag {
			get { return m_PartsTag; }
			set { m_PartsTag = value; }
		}

		///===========================================
		/// BAT依存プロパティ：オブジェクト名
		///===========================================
		public string ObjectName {
			get { return m_Name; }
			set { m_Name = value; }
		}

		///===========================================
		/// BAT依存プロパティ：UUID
		///===========================================
		public string Uuid {
			get { return m_Uuid; }
			set { m_Uuid = value; }
		}

		///===========================================
		/// BAT依存プロパティ：座標
		///===========================================
		public Vector3 Position {
			// Only x and y are stored, so the returned z is always 0. SetTransformParam relies on
			// this and overwrites z for some tags.
			get {
				return new Vector3( 
					this.ConvertIntToFloat (m_PosX), 
					this.ConvertIntToFloat (m_PosY), 
					0f );
			}
			set { 
				// The z component of the value is discarded. For example, x = 1.5f is stored as
				// 1500.
				m_PosX = this.ConvertFloatToInt (value.x);
				m_PosY = this.ConvertFloatToInt (value.y);
			}
		}
		
		///===========================================
		/// BAT依存プロパティ：回転
		///===========================================
		public Vector3 Rotation {
			get {
				return new Vector3( 
					this.ConvertIntToFloat (m_RotX), 
					this.ConvertIntToFloat (m_RotY), 
					this.ConvertIntToFloat (m_RotZ) );
			}
			// Each angle is kept in thousandths of its unit, so 90 degrees becomes 90000.
			set { 
				m_RotX = this.ConvertFloatToInt (value.x);
				m_RotY = this.ConvertFloatToInt (value.y);
				m_RotZ = this.ConvertFloatToInt (value.z);
			}
		}
		
		///===========================================
		/// BAT依存プロパティ：スケール
		///===========================================
		public Vector3 Scale {
			get {
				return new Vector3( 
					this.ConvertIntToFloat (m_ScaleX), 
					this.ConvertIntToFloat (m_ScaleY), 
					this.ConvertIntToFloat (m_ScaleZ) );
			}
			set { 
				m_ScaleX = this.ConvertFloatToInt (value.x);
				m_ScaleY = this.ConvertFloatToInt (value.y);
				m_ScaleZ = this.ConvertFloatToInt (value.z);
			}
		}

		///===========================================
		/// BAT依存プロパティ：リジットボディ状態
		///===========================================
		public bool IsKinematic {
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		///===========================================
		/// BAT依存プロパティ：重さ
		///===========================================
		public float Weight {
			// The field default of 1000 reads back as 1.0. The same holds for GravityScale and
			// each Scale component, so a part parsed without these keys keeps unit values.
			get { return this.ConvertIntToFloat (m_Weight); }
			set { m_Weight = this.ConvertFloatToInt (value); }
		}

		///===========================================
		/// BAT依存プロパティ：重力の倍率
		///===========================================
		public float GravityScale {
			get { return this.ConvertIntToFloat (m_GravityScale); }
			set { m_GravityScale = this.ConvertFloatToInt (value); }
		}

		///===========================================
		/// BAT依存プロパティ：左右反転状態
		///===========================================
		public bool IsReversalX {
			get { return m_IsReversalX; }
			set { m_IsReversalX = value; }
		}

		///===========================================
		/// BAT依存プロパティ：上下反転状態
		///===========================================
		public bool IsReversalY {
			get { return m_IsReversalY; }
			set { m_IsReversalY = value; }
		}

		///===========================================
		/// BAT依存プロパティ：ヒンジモード
		///===========================================
		public bool IsHinge {
			get { return m_IsHinge; }
			set { m_IsHinge = value; }
		}

		///===========================================
		/// BAT依存プロパティ：ヒンジの中心点
		///===========================================
		public Vector3 CenterPoint {
			// Like Position, only x and y are stored, and the returned z is always 0.
			get { return 
					new Vector3 (this.ConvertIntToFloat (this.m_CenterPointX), 
						this.ConvertIntToFloat (this.m_CenterPointY), 
						0f);
			} 
			set {
				m_CenterPointX = this.ConvertFloatToInt (value.x);
				m_CenterPointY = this.ConvertFloatToInt (value.y);
			}
		}

		///===========================================
		/// BAT依存プロパティ：グループになっているパーツのリスト
		///===========================================
		public List<DeployParts> GroupList {
			// Returns the live list, not a copy, so changes made through it change what ToJSON
			// writes. Setting it to null makes ToJsonArray throw NullReferenceException when the
			// part is serialized.
			get { return m_GroupList; }
			set { m_GroupList = value; }
		}

		///===========================================
		/// BAT依存プロパティ：テキストオブジェクトのメッセージ
		///===========================================
		public string TextMessage {
			get { return m_Text; }
			set { m_Text = value; }
		}

		///===========================================
		/// BAT依存プロパティ：物理挙動時アクションデータ
		///===========================================
		public System.Collections.Generic.Dictionary<string, object> HitAction {
			// Null means no hit action, and ToJSON then leaves out the parts_hit_action key.
			// ElasticCord follows the same rule.
			get { return m_HitAction; }
			set { m_HitAction = value; }
		}

		///===========================================
		/// BAT依存プロパティ：伸縮ロープデータ
		///===========================================
		public System.Collections.Generic.Dictionary<string, object> ElasticCord {
			get { return m_ElasticCord; }
			set { m_ElasticCord = value; }
		}

		//----------------------------
		// BAT依存メソッド
		//----------------------------

		///===========================================
		/// BAT依存メソッド：小数点取得
		///===========================================
		private int ConvertFloatToInt ( float _value )
		{
			// Scales to thousandths and floors, so digits beyond the third decimal are dropped
			// toward negative infinity. For example, 1.2345 gives 1234, and -0.0005 gives -1,
			// which reads back as -0.001. A product that lands just below an integer because of
			// float precision also floors to the lower integer.
			_value *= 1000f;
			return Mathf.FloorToInt (_value);
		}

		///===========================================
		/// BAT依存メソッド：小数点取得
		///===========================================
		private float ConvertIntToFloat (int _value)
		{
			// Reverses ConvertFloatToInt with no rounding: 1234 gives 1.234, and 1000 gives 1.0.
			float value = _value / 1000f;
			return value;
		}

		/// <summary>
		/// Json形式のデータを格納する
		/// </summary>
		private void ToJSON( Dictionary<string,object> _target )
		{

			// Uses Add, so _target must not already hold any of these keys, or Dictionary throws
			// ArgumentException; ToJsonArray always passes a fresh dictionary. The version key
			// takes the constant, not the parsed m_DataVer.
			_target.Add( "parts_data_version", NOW_DATA_VER );
			_target.Add( "parts_object_tag", m_PartsTag );
			_target.Add( "parts_object_name", m_Name );
			_target.Add( "parts_base_name", m_Uuid );
			// Fixed-point fields are written as their raw integers in thousandths, not as floats,
			// and are boxed as int.
			_target.Add( "parts_pos_x", m_PosX );
			_target.Add( "parts_pos_y", m_PosY );
			_target.Add( "parts_rot_x", m_RotX );
			_target.Add( "parts_rot_y", m_RotY );
			_target.Add( "parts_rot_z", m_RotZ );
			_target.Add( "parts_scale_x", m_ScaleX );
			_target.Add( "parts_scale_y", m_ScaleY );
			_target.Add( "parts_scale_z", m_ScaleZ );
			_target.Add( "parts_kinematic", m_IsKinematic );
			_target.Add( "parts_weight", m_Weight );
			_target.Add( "parts_gravityscale", m_GravityScale );
			_target.Add( "parts_reversal_x", m_IsReversalX );
			_target.Add( "parts_reversal_y", m_IsReversalY );
			_target.Add( "parts_hinge_flag", m_IsHinge );
			_target.Add( "parts_hinge_anchor_x", m_CenterPointX );
			_target.Add( "parts_hinge_anchor_y", m_CenterPointY );
			// Recurses: each grouped part's ToJSON writes its own group list, so the nesting depth
			// matches the part tree.
			_target.Add( "parts_group_list", ToJsonArray( m_GroupList ) );
			_target.Add( "parts_text", m_Text );
			// Optional sections are written only when present, so readers must treat these keys as
			// optional.
			if( m_HitAction != null )
			{
				_target.Add ("parts_hit_action", m_HitAction);
			}
			if( m_ElasticCord != null )
			{
				_target.Add ("parts_elastic_cord", m_ElasticCord);
			}
		}


		/// <summary>
		/// Value Parse 
		/// 
		/// </summary>
		private bool ParseFromJSON( Dictionary<string,object> _json )
		{
			// Each key is read only if it is present, so missing keys leave the field defaults in
			// place, for example scale 1000. Numbers are unboxed as long and then narrowed to int,
			// so the dictionary must hold them boxed as long; a boxed int would throw
			// InvalidCastException.
			if( _json.ContainsKey ("parts_data_version") )
			{
				m_DataVer = (int)(long)_json[ "parts_data_version" ];
			}
			if( _json.ContainsKey ("parts_object_tag") )
			{
				m_PartsTag = (string)_json[ "parts_object_tag" ];
			}
			if( _json.ContainsKey ("parts_object_name") )
			{
				m_Name = (string)_json[ "parts_object_name" ];
			}
			if( _json.ContainsKey ("parts_base_name") )
			{
				m_Uuid = (string)_json[ "parts_base_name" ];
			}
			if( _json.ContainsKey ("parts_pos_x") )
			{
				m_PosX = (int)(long)_json[ "parts_pos_x" ];
			}
			if( _json.ContainsKey ("parts_pos_y") )
			{
				m_PosY = (int)(long)_json[ "parts_pos_y" ];
			}
			if( _json.ContainsKey ("parts_rot_x") )
			{
				m_RotX = (int)(long)_json[ "parts_rot_x" ];
			}
			if( _json.ContainsKey ("parts_rot_y") )
			{
				m_RotY = (int)(long)_json[ "parts_rot_y" ];
			}
			if( _json.ContainsKey ("parts_rot_z") )
			{
				m_RotZ = (int)(long)_json[ "parts_rot_z" ];
			}
			if( _json.ContainsKey ("parts_scale_x") )
			{
				m_ScaleX = (int)(long)_json[ "parts_scale_x" ];
			}
			if( _json.ContainsKey ("parts_scale_y") )
			{
				m_ScaleY = (int)(long)_json[ "parts_scale_y" ];
			}
			if( _json.ContainsKey ("parts_scale_z") )
			{
				m_ScaleZ = (int)(long)_json[ "parts_scale_z" ];
			}
			if( _json.ContainsKey ("parts_kinematic") )
			{
				// Flags must be boxed bools, and any other type throws InvalidCastException.
				m_IsKinematic = (bool)_json[ "parts_kinematic" ];
			}
			if( _json.ContainsKey ("parts_weight") )
			{
				m_Weight = (int)(long)_json[ "parts_weight" ];
			}
			if( _json.ContainsKey ("parts_gravityscale") )
			{
				m_GravityScale = (int)(long)_json[ "parts_gravityscale" ];
			}
			if( _json.ContainsKey ("parts_reversal_x") )
			{
				m_IsReversalX = (bool)_json[ "parts_reversal_x" ];
			}
			if( _json.ContainsKey ("parts_reversal_y") )
			{
				m_IsReversalY = (bool)_json[ "parts_reversal_y" ];
			}
			if( _json.ContainsKey ("parts_hinge_flag") )
			{
				m_IsHinge = (bool)_json[ "parts_hinge_flag" ];
			}
			if( _json.ContainsKey ("parts_hinge_anchor_x") )
			{
				m_CenterPointX = (int)(long)_json[ "parts_hinge_anchor_x" ];
			}
			if( _json.ContainsKey ("parts_hinge_anchor_y") )
			{
				m_CenterPointY = (int)(long)_json[ "parts_hinge_anchor_y" ];
			}
			if( _json.ContainsKey ("parts_group_list") )
			{
				// Replaces the current group list rather than appending to it, and parses nested
				// parts recursively.
				m_GroupList = 
					DeployParts.ParseFromJsonArray( (List<object>)_json[ "parts_group_list" ] );
			}
			if( _json.ContainsKey ("parts_text") )
			{
				m_Text = (string)_json[ "parts_text" ];
			}
			if( _json.ContainsKey ("parts_hit_action") )
			{
				m_HitAction = (System.Collections.Generic.Dictionary<string,object>)_json[ "parts_hit_action" ];
			}
			if( _json.ContainsKey ("parts_elastic_cord") )
			{
				m_ElasticCord = (System.Collections.Generic.Dictionary<string,object>)_json[ "parts_elastic_cord" ];
			}
			// Returns true on every path; malformed values show up as cast exceptions instead.
			return true;
		}

		//-----------------------------
		// パラメータセットアップ
		//-----------------------------
		private void SetParam( PhysicsParts _pp )
		{
			// Sets the current version, then copies values through the properties so the
			// float-to-thousandths conversion applies.
			m_DataVer = NOW_DATA_VER;
			this.PartsTag = _pp.tag;
			this.ObjectName = _pp.name;
			this.Uuid = _pp.Uuid;
			// The Position setter drops the localPosition z.
			this.Position = _pp.transform.localPosition;
			// eulerAngles are in degrees, so a 90 degree turn is stored as 90000.
			this.Rotation = _pp.transform.localRotation.eulerAngles;
			this.Scale = _pp.transform.localScale;
			this.IsKinematic = _pp.IsKinematic;
			this.Weight = _pp.Weight;
			this.GravityScale = _pp.GravityScale;
			this.IsReversalX = _pp.IsReversalX;
			this.IsReversalY = _pp.IsReversalY;
			this.IsHinge = _pp.IsHinge;
			this.CenterPoint = _pp.HingeAnchor;
			m_Text = _pp.TextMessage;
			// Nested settings are stored as dictionaries from ConvertJson. When they are absent
			// the fields stay null, and ToJSON leaves out their keys.
			if( _pp.HitAction != null )
			{
				m_HitAction = _pp.HitAction.ConvertJson();
			}
			if( _pp.ElasticCord != null )
			{
				m_ElasticCord = _pp.ElasticCord.ConvertJson ();
			}

			//「グループに含まれるパーツ達」をリストに追加する
			foreach( GameObject go in _pp.GroupList )
			{
				// Unity's overloaded == also treats destroyed objects as null. Such entries, and
				// objects without a PhysicsParts component, are skipped rather than saved.
				if( go == null )
				{
					continue;
				}
				PhysicsParts pp = go.GetComponent<PhysicsParts> ();
				if( pp == null )
				{
					continue;
				}
				// Children are added in the order of _pp.GroupList, and ToJsonArray keeps that
				// order.
				this.m_GroupList.Add ( pp.GetDeployData () );
			}
		}

		//-----------------------------
		// トランスフォームセット
		//-----------------------------
		public void SetTransformParam( Transform _transform, bool _isPhysics = false )
		{
			// Applies the stored transform first. Position has z = 0, so without _isPhysics every
			// part sits at depth 0.
			_transform.localPosition = this.Position;
			_transform.localRotation = Quaternion.Euler (this.Rotation);
			_transform.localScale = this.Scale;
			if( _isPhysics == false )
			{
				return;
			}
			// For physics placement, three tags get a fixed depth: NotDraw at z 5, ClearRange at 3
			// and TextObject at -1. Any other tag stays at z 0. The checks are case-sensitive
			// ordinal comparisons and return at the first match.
			if( m_PartsTag.Equals ("Q_Craft_NotDraw") )
			{
				_transform.localPosition = new Vector3 (Position.x, Position.y, 5f);
				return;
			}
			if( m_PartsTag.Equals ("Q_Craft_ClearRange") )
			{
				_transform.localPosition = new Vector3 (Position.x, Position.y, 3f);
				return;
			}
			if( m_PartsTag.Equals ("Q_Craft_TextObject") )
			{
				_transform.localPosition = new Vector3 (Position.x, Position.y, -1f);
				return;
			}
		}

		/// <summary>
		/// DeployパーツリストをJson化したリストに変換
		/// </summary>
		/// <returns>json化した配列</returns>
		public static List<Dictionary<string,object>>ToJsonArray(List<DeployParts> _src)
		{
			// Produces one fresh dictionary per part, in list order. A null _src throws
			// NullReferenceException in the foreach.
			List<Dictionary<string,object>> retList = new List<Dictionary<string,object>> ();
			foreach( DeployParts parts in _src )
			{
				Dictionary<string,object> dic = new Dictionary<string,object> ();
				parts.ToJSON (dic);
				retList.Add (dic);
			}
			return retList;
		}

		/// <summary>
		/// Json形式の配列からDeployパーツリストを生成する
		/// </summary>
		/// <returns>Deployパーツリスト</returns>
		public static List<DeployParts> ParseFromJsonArray( List<object> _jsonArray )
		{
			List<DeployParts> retList = new List<DeployParts> ();
			// The foreach casts each element, so every item must be a Dictionary<string,object>,
			// or InvalidCastException is thrown. Each part starts from constructor defaults before
			// parsing, and the result of ParseFromJSON is ignored because it is always true.
			foreach( Dictionary<string ,object > dic in _jsonArray )
			{
				DeployParts parts = new DeployParts ();
				parts.ParseFromJSON (dic);
				retList.Add (parts);
			}
			return retList;
		}
	}
}
