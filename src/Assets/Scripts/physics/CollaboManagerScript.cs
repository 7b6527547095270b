// 使い方

// 1.このスクリプトをオブジェクトにアタッチする
// 2.ステージ作成時は初期化関数の中に、RegisterCollaboInfoメソッドを呼ぶ


using UnityEngine;
using System.Collections.Generic;
using jp.co.lanvivia.physics.collabo;
using Language = UnityEngine.SystemLanguage;

public class CollaboManagerScript : SingletonScript<CollaboManagerScript>
{
	public enum State
	{
		NOT_REGISTER,           // 色々例外
		STARTED,       // リソースとか取得中、何もしてない
		UNKNOWN
	}

	public class EventInfo
	{
		public int Id;                  // db.stage_collabo.id
		public int StageLabelId;        // db.stage_collabo.stage_label_id
		public string Name;             // db.stage_collabo.name
		public string StartTime;        // db.stage_collabo.start_time
		public string EndTime;          // db.stage_collabo.end_time
		public string ShowTime;         // db.stage_collabo.show_time
		public string HideTime;         // db.stage_collabo.hide_time
		public string CollaboURL;       // db.stage_collabo.link_url
		public int StartUnlockNum;     // db.stage_collabo.activate_unlock_num
		public int EventStatus; // db.stage_collabo.activate_stage_clear_status
		public int SerialMenuIndex;     // db.stage_collabo.serial_menu_index
		/// <summary>
		/// May be null, in which case RegisterCollaboInfo registers only StageLabelId.
		/// </summary>
		public List<int> LinkStageLabelId; // db.stage_collabo_link.stage_label_id. あるイベントにハマるlabel_id.

		public EventInfo(
			int _id,
			int _stageLabelId,
			string _name,
			string _startTime,
			string _endTime,
			string _showTime,
			string _hideTime,
			string _url,
			int _unlockNum,
			int _eventStatus,
			int _serialIndex,
			List<int> _linkStageLabelId)
		{
			this.Id = _id;
			this.StageLabelId = _stageLabelId;
			this.Name = _name;
			this.StartTime = _startTime;
			this.EndTime = _endTime;
			this.ShowTime = _showTime;
			this.HideTime = _hideTime;
			this.CollaboURL = _url;
			this.StartUnlockNum = _unlockNum;
			this.EventStatus = _eventStatus;
			this.SerialMenuIndex = _serialIndex;
			this.LinkStageLabelId = _linkStageLabelId;
		}
	}

	/// <summary>
	/// Maps label ids, as strings, to events. One CollaboBase instance can sit under several keys:
	/// its own label plus each linked label.
	/// </summary>
	private Dictionary<string, CollaboBase> m_Collabo;

	void Awake()
	{
		if(this != SingletonScript<CollaboManagerScript>.Instance )
		{
			Destroy(this.gameObject);
			return;
		}
		
		DontDestroyOnLoad(this.gameObject);
		// Created after the duplicate check, so only the surviving singleton owns the map.
		m_Collabo = new Dictionary<string, CollaboBase>();
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	/// <summary>
	/// 現在イベント状態であるか
	/// </summary>
	/// <returns><c>true</c>, if event state was ised, <c>false</c> otherwise.</returns>
	public bool IsDuringEvent()
	{
		foreach (KeyValuePair<string, CollaboBase> info in m_Collabo)
		{
			// Returns true as soon as any registered event is OPEN. Linked keys share an instance,
			// so one event may be checked several times without changing the result.
			if(info.Value.State == CollaboBase.EventState.OPEN)        // 表示状態のイベントがあった場合
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// イベント情報を登録する
	/// </summary>
	/// <param name="_info">登録イベント情報</param>
	public void RegisterCollaboInfo(EventInfo _info)
	{
		CollaboBase info = CollaboFactory.create(_info);
		// Dictionary.Add throws ArgumentException if this label id is already registered, whether
		// as a main or a linked label, so each id can be registered only once.
		m_Collabo.Add(_info.StageLabelId.ToString(), info);

		if( _info.LinkStageLabelId != null ){
			foreach (int af_labelid in _info.LinkStageLabelId) {
				m_Collabo.Add(af_labelid.ToString(), info);
			}
		}
	}

	/// <summary>
	/// 指定したLabel IDが、どのイベント状態かを問い合わせる
	/// </summary>
	/// <returns>イベントの状態</returns>
	/// <param name="_eventLabelId">イベントのラベルID</param>
	public CollaboBase.EventState IsEventState(string _eventLabelId)
	{
		// Review mode reports known events as DEFAULT, while unknown ids still return UNKNOWN.
		if (m_Collabo.ContainsKey(_eventLabelId))
		{
			if (GameData.IsReviewMode) {
				return CollaboBase.EventState.DEFAULT;            // レビュー中はコラボ表示無し
			}
			return m_Collabo[_eventLabelId].State;
		}

		return CollaboBase.EventState.UNKNOWN;
	}

	/// <summary>
	/// 指定Label IDのインスタンスを取得する
	/// </summary>
	/// <returns>イベントインスタンス</returns>
	/// <param name="_eventLabelId">イベントのラベルID</param>
	public CollaboBase GetEventInstance(string _eventLabelId)
	{
		if(m_Collabo.ContainsKey(_eventLabelId))
		{
			return m_Collabo[_eventLabelId];
		}

		// Callers must handle null for unregistered ids.
		return null;
	}
	
	public Sprite ConvertTexture2DtoSprite(Texture2D _texture)
	{
		Rect spriteRect = new Rect(0f, 0f, _texture.width, _texture.height);
		Vector2 spritePivot = new Vector2(0.5f, 0.5f);
		// With 64 pixels per unit and a centred pivot, a 128×128 texture becomes a sprite 2 units
		// wide and 2 units high.
		Sprite sprite = Sprite.Create(_texture, spriteRect, spritePivot, 64f);

		return sprite;
	}

	public Vector3 ScaleSpritetoTargetSize(Texture2D _texture, float _targetWidth, float _targetHeight)
	{
		// For example, a 256×128 texture targeted at 128×128 gives a scale of (0.5, 1, 1).
		float scaleX = _targetWidth / _texture.width;
		float scaleY = _targetHeight / _texture.height;

		return new Vector3(scaleX, scaleY, 1);
	}
}
