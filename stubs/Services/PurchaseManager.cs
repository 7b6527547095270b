// Stand-in for the billing plug-in's wrapper PurchaseManager (Google Play billing through a native plug-in). As the
// plug-in does, it answers by UnitySendMessage to the GameObject named in the request: OnPurchaseFinished(sku),
// OnPurchaseFailed(), OnPurchaseRestored("sku,sku"), OnPurchaseRestoreFailed(). Billing answers unpaid: a purchase
// fails, unless a test has paid for that sku beforehand with PurchaseManager.PayForNextPurchase(sku); a restore answers
// the non-consumable items bought that way on this device (its data root), none otherwise.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class PurchaseManager
{
	/// <summary>
	/// 旧版のアイテムID
	/// </summary>
	public enum ItemID
	{
		ITEM1,
		ITEM2,
		ITEM_ERROR,
	}

	private static readonly Dictionary<string, string> s_Items = new Dictionary<string, string>();	// sku → 消耗タイプ
	private static readonly HashSet<string> s_Paid = new HashSet<string>();
	private static readonly Dictionary<string, HashSet<string>> s_Owned = new Dictionary<string, HashSet<string>>();	// 端末ごとの所有アイテム

	/// <summary>
	/// 購入の要求(テストが確かめる)
	/// </summary>
	public static readonly List<string> Requests = new List<string>();

	/// <summary>
	/// 課金アイテムの登録 ("sku1,sku2", "Consumable,NonConsumable")
	/// </summary>
	public static void Init( string _skuList, string _typeList )
	{
		string[] _skus = _skuList.Split( ',' );
		string[] _types = _typeList.Split( ',' );
		s_Items.Clear();
		for( int i = 0; i < _skus.Length; i++ )
		{
			s_Items[ _skus[ i ] ] = i < _types.Length ? _types[ i ] : string.Empty;
		}
		Debug.Log( "[Purchase] Init " + _skuList );
	}

	public static void PurchaseRequest( string _sku, string _gameObjectName )
	{
		Requests.Add( _sku );
		if( s_Items.ContainsKey( _sku ) && s_Paid.Remove( _sku ) )
		{
			if( s_Items[ _sku ] != "Consumable" )
			{
				Owned.Add( _sku );
			}
			UnitySendMessage( _gameObjectName, "OnPurchaseFinished", _sku );
		}
		else
		{
			UnitySendMessage( _gameObjectName, "OnPurchaseFailed", null );
		}
	}

	public static void RestoreRequest( string _gameObjectName )
	{
		UnitySendMessage( _gameObjectName, "OnPurchaseRestored", string.Join( ",", Owned.Where( s_Items.ContainsKey ) ) );
	}

	/// <summary>
	/// テスト用: 次のこのskuの購入を支払い済みにする(これ以外で購入が成功することはない)
	/// </summary>
	public static void PayForNextPurchase( string _sku )
	{
		s_Paid.Add( _sku );
	}

	// この端末(データの置き場)で買ったアイテム
	private static HashSet<string> Owned
	{
		get
		{
			string _device = Path.GetDirectoryName( Application.persistentDataPath );
			if( !s_Owned.ContainsKey( _device ) )
			{
				s_Owned[ _device ] = new HashSet<string>();
			}
			return s_Owned[ _device ];
		}
	}

	private static void UnitySendMessage( string _gameObjectName, string _method, string _arg )
	{
		Debug.Log( "[Purchase] " + _gameObjectName + "." + _method + "(" + _arg + ")" );
		GameObject _target = GameObject.Find( _gameObjectName );
		if( _target == null )
		{
			return;
		}
		if( _arg == null )
		{
			_target.SendMessage( _method, SendMessageOptions.DontRequireReceiver );
		}
		else
		{
			_target.SendMessage( _method, _arg, SendMessageOptions.DontRequireReceiver );
		}
	}
}
