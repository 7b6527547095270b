/*
 * When the component starts, runs a coroutine that opens ShopInfo.xml from streaming assets
 * through the utility manager. It waits for the download, deserializes the file into a ShopInfo
 * kept in a private field, and logs the first item's id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using jp.co.lanvivia.physics.composition;

//============================================
//
//			XMLシリアライズクラス
//
//============================================

public class XMLLoadGameObject : MonoBehaviour {

	// ショップ情報
	private ShopInfo info;

	void Start () {
		Debug.Log ("Start()");
		this.StartCoroutine ("LoadXmlResource");
	}

	/// <summary>
	/// XMLリソースのロード
	/// XMLリソースのデシリアライズ
	/// </summary> 
	IEnumerator LoadXmlResource ()
	{
		Debug.Log ("LoadXmlResource()");

		// ShopInfo
		XMLResourceLoader<ShopInfo> shopInfoLoader = new XMLResourceLoader<ShopInfo> ();
		WWW www = SingletonScript<UtilityManagerScript>.Instance.OpenFileFromStreamingAssets ("ShopInfo.xml");
		yield return www;
		// This runs only after the yield above, so the WWW has finished before it is deserialized.
		shopInfoLoader.Deserialize (www);
		info = shopInfoLoader.DeserializedData;
		Debug.Log (info.Item [0].id);
	}

	// Update is called once per frame
	void Update () {

	}
}
