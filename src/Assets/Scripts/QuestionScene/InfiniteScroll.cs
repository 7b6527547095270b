/*
 * Builds a vertical list of question items over GameData.Composition.stageList and recycles a
 * fixed pool of item objects as the list scrolls. CreateQuestionSelectScrollList instantiates the
 * pool from the asset loaded in Awake and fills each item through IInfiniteScrollSetup components
 * and label text. Update then moves the front or back pooled item to the opposite end, reporting
 * each reuse through onUpdateItem and QuestionSelectLabelScrollScript. m_itemList and m_ScriptList
 * stay in matching row order, while m_setItemNoLow and m_setItemNoHigh track which stages the pool
 * covers. DeleteQuestionSelectScrollList tears the pool down so creation can run again.
 */
using jp.co.zenvelia.resman.res;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;
using StageCompositionData = jp.co.lanvivia.physics.data.StageComposition.Data;

public class InfiniteScroll : UIBehaviour
{
	private GameAsset m_ItemBase;

	[Serializable]
	public class OnItemPositionChange : UnityEvent<int, RectTransform, bool> { }

	public enum Direction
	{
		Vertical,
		Horizontal
	}

	#region ---Serializable
	[Range(0, 30)]
	[SerializeField]
	private int m_instantateItemCount = 9;
	#endregion

	/// <summary>
	/// Raised by Update for each recycled item with its stage index, the item, and true when the
	/// item was moved to the top.
	/// </summary>
	public OnItemPositionChange onUpdateItem = new OnItemPositionChange();

	[System.NonSerialized]
	public List<UnityEngine.RectTransform> m_itemList = new List<UnityEngine.RectTransform>();

	[System.NonSerialized]
	public List<QuestionManageItemScript> m_ScriptList = new List<QuestionManageItemScript>();

	[System.NonSerialized]
	public QuestionCustomScrollRect m_CustomScrollRect = null;
	public QuestionSelectLabelScrollScript m_LabelControllerScript;

	// 背景
	public Dictionary<int, GameAsset> BackGroundImageDoc = new Dictionary<int, GameAsset>();
	public Dictionary<int, StageCompositionData> BackGroundStageDoc = new Dictionary<int,StageCompositionData>();

	/// <summary>
	/// Scroll distance already handled by recycling; it only ever changes by ItemScale, so it stays
	/// a multiple of the item spacing.
	/// </summary>
	protected float m_diffPreFramePosition;
	/// <summary>
	/// Row number of the item at the front of m_itemList; it goes negative when the content is
	/// scrolled above its starting row.
	/// </summary>
	protected int m_currentItemNo;
	/// <summary>
	/// Low is the stage shown by the front item; High is the stage the next item appended at the
	/// bottom will get.
	/// </summary>
	protected int m_setItemNoHigh;
	protected int m_setItemNoLow;
	private Transform m_SelfTrans;

	/// <summary>
	/// Compared against item names, which keep their creation index through recycling, so the
	/// centre is found by name rather than by list position.
	/// </summary>
	private int m_ListCenterIdx = 0;

	public int InstanceItemCount
	{
		get
		{
			return this.m_instantateItemCount;
		}
	}

	public int ListCenterIdx
	{
		get
		{
			return m_ListCenterIdx;
		}
		set
		{
			m_ListCenterIdx = UtilityManagerScript.WrapAround( value, 0, m_instantateItemCount );
		}
	}
	public RectTransform CenterItem {
		get {
			foreach( RectTransform item in m_itemList ) {
				if( item.name == m_ListCenterIdx.ToString() ) {
					return item;
				}
			}
			return null;
		}
	}

	private RectTransform m_rectTransform;
	protected RectTransform _RectTransform
	{
		get
		{
			if( m_rectTransform == null )
			{
				m_rectTransform = GetComponent<RectTransform>();
			}
			return m_rectTransform;
		}
	}

	private float AnchoredPosition
	{
		get
		{
			// Negated so that scrolling the content upward, which raises anchoredPosition.y, gives
			// a falling value for Update to compare.
			return -_RectTransform.anchoredPosition.y;
		}
	}

	/// <summary>
	/// -1 marks the spacing as unset; ItemScale fixes it at 640 once the item asset exists and
	/// returns -1 before that.
	/// </summary>
	private float m_itemScale = -1f;
	public float ItemScale
	{
		get
		{
			if( m_ItemBase != null && m_itemScale == -1 )
			{
				m_itemScale = 640.0f;
			}
			return m_itemScale;
		}
	}

	#region Awake/OnDestroy

	protected override void Awake()
	{
		base.Awake();

		m_SelfTrans = transform;

		// アセットのロード
		AssetLoadManager m_AssetManager = AssetLoadManager.Instance;
		m_ItemBase = m_AssetManager.GetAsset( SystemAssets.GetUIInfo( SystemAssetsEnum.UI.QuestionSelect_ItemManager ) );
	}

	private void OnDestroy()
	{
		// アセット解放
		AssetLoadManager m_AssetManager = AssetLoadManager.Instance;
		if ( m_ItemBase != null ) { m_AssetManager.ReleaseAssetRef( m_ItemBase ); }
	}

	public void ClearBGList()
	{
		AssetLoadManager assetLoadManager = AssetLoadManager.Instance;

		foreach( var i in BackGroundImageDoc )
		{
			// Each background image holds an asset reference, which is released before both
			// dictionaries are emptied.
			assetLoadManager.ReleaseAssetRef( i.Value );
		}
		BackGroundImageDoc.Clear();
		BackGroundStageDoc.Clear();

	}

	#endregion

	#region Create

	/// <summary>
	/// 問題一覧を生成する
	/// </summary>
	/// <param name="_questionScrollRect"></param>
	public void CreateQuestionSelectScrollList( QuestionCustomScrollRect _questionScrollRect )
	{
		this.m_CustomScrollRect = _questionScrollRect;
		this.m_CustomScrollRect.ScrollScript = this;

		m_ListCenterIdx = 0;

		// Setup components are looked up on this GameObject only, and every one of them is given
		// each created item.
		var itemControllers = GetComponents<MonoBehaviour>().Where( item => item is IInfiniteScrollSetup ).Select( item => item as IInfiniteScrollSetup ).ToList();

		var scrollRect = this.GetComponentInParent<ScrollRect>();
		scrollRect.horizontal = false;
		scrollRect.vertical = true;
		scrollRect.content = _RectTransform;

		// Item 0 shows the stage being played. For example, 9 items starting at stage 3 give Low 3
		// and High 12; High is passed through WrapAround before it is used in Update.
		m_setItemNoLow = GameData.PlayStageIndex;
		m_setItemNoHigh = m_instantateItemCount + GameData.PlayStageIndex;

		// Set item
		int count = ( GameData.IsTutorial == false ) ? m_instantateItemCount : 1;
		for( int i = 0; i < count; i++ )
		{
			var obj = GameObject.Instantiate( m_ItemBase.Asset as GameObject );
			var itemRect = obj.transform as RectTransform;
			itemRect.SetParent( m_SelfTrans, false );
			itemRect.name = i.ToString();
			// Items are stacked downward at ItemScale spacing, so item 3 sits at y = -1920.
			itemRect.anchoredPosition = new Vector2( 0, -ItemScale * i );
			m_itemList.Add( itemRect );
			m_ScriptList.Add( itemRect.GetComponent<QuestionManageItemScript>() );
			itemRect.gameObject.SetActive( true );

			foreach( var item in itemControllers )
			{
				int stageNo = UtilityManagerScript.WrapAround( ( i + m_setItemNoLow ), 0, GameData.Composition.stageList.Count );
				item.OnUpdateItem( stageNo, itemRect, false );

				StageCompositionData sd = GameData.Composition.stageList[ stageNo ];
				// The label is written inside the controller loop, so it is set once per setup
				// component and not at all when there are none.
				m_LabelControllerScript.SetTextLabel( sd.stage.displayedStageName, i );
			}
		}

		// Post setup
		foreach( var item in itemControllers )
		{
			item.OnPostSetupItems();
		}

		// The custom scroll rect gets one page per stage, not one per pooled item.
		m_CustomScrollRect.VerticalPage = GameData.Composition.stageList.Count;
		m_CustomScrollRect.ViewRect = m_SelfTrans as RectTransform;

		SetScrollIndex( 0 );
	}


	/// <summary>
	/// ItemBaseオブジェクトの座標位置をセット
	/// </summary>
	/// <param name="_index"></param>
	private void SetScrollIndex( int _index ) {
		Vector3 pos = Vector3.zero;
		pos.x = _RectTransform.localPosition.x;
		pos.y = m_CustomScrollRect.ScrollRectY( _index );
		_RectTransform.localPosition = pos;
	}


	#endregion

	/// <summary>
	/// 問題一覧を削除する
	/// </summary>
	public void DeleteQuestionSelectScrollList()
	{
		m_CustomScrollRect.velocity = Vector2.zero;
		m_diffPreFramePosition = 0.0f;
		m_currentItemNo = 0;
		// Low, High and the centre index are left as they are, because
		// CreateQuestionSelectScrollList sets them again.
		m_itemList.Clear();
		m_ScriptList.Clear();
		onUpdateItem.RemoveAllListeners();
		_RectTransform.anchoredPosition = Vector2.zero;

		// The lists were cleared first, so Update returns early while these children wait for
		// destruction at the end of the frame.
		foreach( Transform t in m_SelfTrans )
			GameObject.Destroy( t.gameObject );
	}

	private void Update()
	{
		if( m_itemList.Count <= 0 ) return;

		// Content has scrolled two rows past the handled offset, so the front item is moved to the
		// bottom. With 9 items at anchoredPosition.y 1280, the check -1280 - 0 <= -1280 holds. The
		// offset then becomes -640, and the old top item goes to y = -5760, just under item 8 at
		// -5120.
		while( AnchoredPosition - m_diffPreFramePosition <= -( ItemScale * 2 ) )
		{
			m_diffPreFramePosition -= ItemScale;
			RectTransform item = m_itemList[ 0 ];

			// unregister item
			m_itemList.RemoveAt( 0 );
			m_itemList.Add( item );
			m_ScriptList.RemoveAt( 0 );
			m_ScriptList.Add( item.GetComponent<QuestionManageItemScript>() );
			// position update
			float containerPositionY = ItemScale * m_instantateItemCount + ItemScale * m_currentItemNo;
			item.anchoredPosition = new Vector2( 0, -containerPositionY );

			// item update
			int itemAt = UtilityManagerScript.WrapAround( m_setItemNoHigh, 0, GameData.Composition.stageList.Count );
			onUpdateItem.Invoke( itemAt, item, false );
			StageCompositionData sd = GameData.Composition.stageList[ itemAt ];
			m_LabelControllerScript.UpdateTextLabels( false, sd.stage.displayedStageName );

			m_currentItemNo += 1;
			m_setItemNoHigh = UtilityManagerScript.WrapAround( m_setItemNoHigh + 1, 0, GameData.Composition.stageList.Count );
			m_setItemNoLow = UtilityManagerScript.WrapAround( m_setItemNoLow + 1, 0, GameData.Composition.stageList.Count );
		}

		// Content has moved above the handled offset, so the last item returns to the top. The row
		// counter and Low step back before they are used, so the item takes the row and stage just
		// above the old front.
		while( AnchoredPosition - m_diffPreFramePosition > 0 )
		{

			m_diffPreFramePosition += ItemScale;

			int index = m_itemList.Count - 1;
			RectTransform item = m_itemList[ index ];
			m_itemList.RemoveAt( index );
			m_itemList.Insert( 0, item );
			m_ScriptList.RemoveAt( index );
			m_ScriptList.Insert( 0, item.GetComponent<QuestionManageItemScript>() );

			m_currentItemNo -= 1;
			
			m_setItemNoHigh = UtilityManagerScript.WrapAround( m_setItemNoHigh - 1, 0, GameData.Composition.stageList.Count );
			m_setItemNoLow = UtilityManagerScript.WrapAround( m_setItemNoLow - 1, 0, GameData.Composition.stageList.Count );
 
			// position update
			float containerPositionY = ItemScale * m_currentItemNo;
			item.anchoredPosition = new Vector2( 0, -containerPositionY );

			// item update
			onUpdateItem.Invoke( m_setItemNoLow, item, true );
			StageCompositionData sd = GameData.Composition.stageList[ m_setItemNoLow ];
			m_LabelControllerScript.UpdateTextLabels( true, sd.stage.displayedStageName );
		}
	}

	/// <summary>
	/// Only the pooled item named with the centre index loads question info for _sd; every other
	/// item disposes its clear information.
	/// </summary>
	public void UpdateListItem( StageCompositionData _sd, Action _callback = null )
	{
		foreach( var item in m_ScriptList )
		{
			if( item == null )
				continue;

			if( item.name == m_ListCenterIdx.ToString() )
			{
				item.GetQuestionInfo( _sd, _callback );
			}
			else
			{
				item.DisposeGameClearInfomation();
			}
		}
	}

}
