/*
 * Fills each recycled row of an infinite scroll list with stage data and records the background
 * asset for that row. After setup, OnUpdateItem is registered on the InfiniteScroll update event
 * and the parent ScrollRect is set to scroll unrestricted. Each update looks up the stage by
 * index, passes it to the row's item script, and then stores the background asset and stage in two
 * dictionaries keyed by the row.
 */
using jp.co.zenvelia.resman.res;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using StageCompositionData = jp.co.lanvivia.physics.data.StageComposition.Data;

[RequireComponent( typeof( InfiniteScroll ) )]
public class ItemControllerInfinite : UIBehaviour, IInfiniteScrollSetup
{
	public void OnPostSetupItems()
	{
		GetComponent<InfiniteScroll>().onUpdateItem.AddListener( OnUpdateItem );
		GetComponentInParent<ScrollRect>().movementType = ScrollRect.MovementType.Unrestricted;
	}

	/// <summary>
	/// 拡張スクロールビューコンポーネント
	/// </summary>
	/// <param name="_itemCount">リストのIndex番号</param>
	/// <param name="_obj">リストのオブジェクト</param>
	/// <param name="isFront">現状未使用の変数</param>
	public void OnUpdateItem( int _itemCount, RectTransform _obj, bool isFront )
	{
		StageCompositionData sData = GameData.Composition.stageList[ _itemCount ];
		// A null stage entry leaves the row as it was.
		if( sData == null )
			return;

		QuestionManageItemScript item = _obj.GetComponent<QuestionManageItemScript>();
		item.SwitchItem( sData, _itemCount );

		// 背景変更
		InfiniteScroll infiniteScroll = GetComponent<InfiniteScroll>();
		AssetLoadManager assetLoadManager = AssetLoadManager.Instance;

		if( infiniteScroll.m_itemList.Count > 0 && infiniteScroll.m_ScriptList.Count > 0 )
		{
			// The row object's name must be an integer string, because int.Parse throws on
			// anything else.
			int key = int.Parse( _obj.name );

			GameAsset ga = assetLoadManager.GetAsset( sData.stage.thumbnailViewBG );

			if( infiniteScroll.BackGroundImageDoc.ContainsKey( key ) == false )
			{
				infiniteScroll.BackGroundImageDoc.Add( key, ga );
				infiniteScroll.BackGroundStageDoc.Add( key, sData );
			}
			else
			{
				// The row's earlier asset reference is released before it is overwritten, so each
				// key holds a single reference.
				assetLoadManager.ReleaseAssetRef( infiniteScroll.BackGroundImageDoc[ key ] );
				infiniteScroll.BackGroundImageDoc[ key ] = ga;
				infiniteScroll.BackGroundStageDoc[ key ] = sData;
			}
		}
	}
}
