/*
 * Fills a purchase-info window from one IAPItemInformation: the name with its bracket markup
 * turned into rich-text color tags, the frame color, both descriptions, a yen price and a
 * thumbnail loaded asynchronously. The buy button plays the button sound and then runs the action
 * passed in. OnDisable stops a load still in progress and releases the thumbnail asset reference
 * taken by LoadThumbnail.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.physics.data;

/// <summary>
/// 購入でアンロックするページの説明画面(ShopInfoWindow)を作成する
/// </summary>
public class ShopInfoScript : MonoBehaviour
{
//---------------------------------------------
// const variable
//---------------------------------------------
	/// <summary>
	/// 価格の表示
	/// </summary>
	private const string PRICE_FORMAT = "¥{0}";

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
	/// アイテムの説明文
	/// </summary>
	public Text m_Description;
	/// <summary>
	/// 画像
	/// </summary>
	public Image m_Thumbnail;
	/// <summary>
	/// 無料で解放する方法の説明文
	/// </summary>
	public Text m_FreeDescription;
	/// <summary>
	/// 価格
	/// </summary>
	public Text m_Price;
	/// <summary>
	/// 購入ボタン
	/// </summary>
	public Button m_BuyButton;

	/// <summary>
	/// 画像のアセット
	/// </summary>
	private GameAsset m_ThumbnailAsset;
	/// <summary>
	/// 購入ボタンが押された時の処理
	/// </summary>
	private Action m_OnBuy;

//---------------------------------------------
// method
//---------------------------------------------
	/// <summary>
	/// 説明ウィンドウを作成する
	/// </summary>
	public void CreateShopMenuWindow( IAPItemInformation _item, Action _onBuy )
	{
		// Order matters here: "/]" must become a closing tag before the last step turns every
		// remaining "]" into ">". For example, "[c=red]Sale/]" becomes "<color=red>Sale</color>".
		string _itemName  = _item.displayedItemName.Replace( "[c", "<color" );
		_itemName         = _itemName.Replace( "/]", "</color>" );
		_itemName         = _itemName.Replace( "]", ">" );
		m_ItemName.text   = _itemName;
		m_Frame.color     = _item.frameColor;
		m_Description.text = _item.itemDescription;
		m_FreeDescription.text = _item.freeDescription;
		// A price of 120 shows as "¥120".
		m_Price.text      = string.Format( PRICE_FORMAT, _item.price );
		StartCoroutine( LoadThumbnail( _item.thumbnail ) );

		m_OnBuy = _onBuy;
		m_BuyButton.onClick.AddListener( OnClickBuyButton );
	}

	/// <summary>
	/// 購入ボタンが押された時
	/// </summary>
	public void OnClickBuyButton()
	{
		SingletonScript<SoundManagerScript>.Instance.SEPlay( SoundManagerScript.SE.BUTTON );
		// The action is called without a null check, so CreateShopMenuWindow must have been given
		// a non-null action before the button is pressed.
		m_OnBuy();
	}

	/// <summary>
	/// 画像を読み込んで、表示する
	/// </summary>
	private IEnumerator LoadThumbnail( AssetInformation info )
	{
		m_ThumbnailAsset = AssetLoadManager.Instance.GetAsset( info );
		// Polls once per frame until the loader reports the asset finished.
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
