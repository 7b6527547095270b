using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.physics.data;

/// <summary>
/// 外部アンロックの説明画面を作成する
/// </summary>
public class ExUnlockInfoScript : MonoBehaviour
{
//---------------------------------------------
// variable
//---------------------------------------------
	/// <summary>
	/// アイテム名を表示するTextオブジェクト
	/// </summary>
	public Text m_ItemName;
	/// <summary>
	/// 説明画面背景
	/// </summary>
	public Image m_Frame;
	/// <summary>
	/// 画像上部の説明文
	/// </summary>
	public Text m_TopDescription;
	/// <summary>
	/// 画像
	/// </summary>
	public Image m_Thumbnail;
	/// <summary>
	/// 画像下部の説明文
	/// </summary>
	public Text m_BotDescription;

	/// <summary>
	/// 画像のアセット
	/// </summary>
	private GameAsset m_ThumbnailAsset;

//---------------------------------------------
// mono behaviour method
//---------------------------------------------
	/// <summary>
	/// Use this for initialization
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
	private void Update()
	{
	}

	/// <summary>
	/// 説明ウィンドウを作成する
	/// </summary>
	public void CreateExUnlockMenuWindow( ExtUnlockCondition condition )
	{
		string _itemName  = condition.displayedItemName.Replace( "[c", "<color" );
		_itemName         = _itemName.Replace( "/]", "</color>" );
		_itemName         = _itemName.Replace( "]", ">" );
		m_ItemName.text   = _itemName;
		m_Frame.color     = condition.frameColor;
		m_TopDescription.text = condition.topDescription;
		StartCoroutine( LoadThumbnail( condition.thumbnail ) );
		m_BotDescription.text = condition.bottomDescription;
	}

	/// <summary>
	/// 画像を読み込んで、表示する
	/// </summary>
	private IEnumerator LoadThumbnail( AssetInformation info )
	{
		m_ThumbnailAsset = AssetLoadManager.Instance.GetAsset( info );
		while( m_ThumbnailAsset.Finished == false )
		{
			yield return null;
		}
		m_Thumbnail.sprite = m_ThumbnailAsset.Asset as Sprite;
		m_Thumbnail.color = Color.white;
	}

	/// <summary>
	/// 終了時にコルーチンを止めてアセットを解放する
	/// </summary>
	private void OnDisable()
	{
		StopAllCoroutines();
		if( m_ThumbnailAsset != null )
		{
			m_ThumbnailAsset = AssetLoadManager.Instance.ReleaseAssetRef( m_ThumbnailAsset );
		}
	}
}
