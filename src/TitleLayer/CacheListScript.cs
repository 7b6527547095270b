/*
 * Caches stage select resources by key and holds at most five. m_KeyOrder records the order of
 * insertion beside the dictionary. When the cache is full, the oldest entry is disposed and
 * removed before a new one is added. GetData returns null for a key that is not cached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using jp.co.lanvivia.physics.client.layer;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.manager;

public class CacheListScript
{
	private const int CACHE_MAX = 5;
	private Dictionary<string, StageselectResource> m_CacheList;
	private List<string> m_KeyOrder = new List<string>();

	public CacheListScript()
	{
		m_CacheList = new Dictionary<string, StageselectResource>();
	}

	public bool IsEmpty
	{
		get
		{
			return m_CacheList.Count <= 0;
		}
	}

	public void AddCacheList(string _key ,StageselectResource _data)
	{
		// When the cache is full, the oldest entry is evicted even if _key is already cached.
		// AddData then adds nothing, which leaves four entries.
		if (m_CacheList.Count >= CACHE_MAX)
		{
			DeleteFirstCache ();
			AddData (_key ,_data);
		} else
		{
			AddData (_key ,_data);
		}
	}

	private void AddData(string _key , StageselectResource _data)
	{
		if (!m_CacheList.ContainsKey (_key))
		{
			m_CacheList.Add (_key ,_data);
			m_KeyOrder.Add (_key);
		}
	}

	private void DeleteFirstCache()
	{
		// キャッシュしているテクスチャの破棄
		StageselectResource _stageRescacheimage = m_CacheList[m_KeyOrder[0]];
		_stageRescacheimage.Dispose ();
		// 最初に入ったキーを取得
		string _key = m_KeyOrder[0];
		// Dictionaryから削除
		m_CacheList.Remove (_key);
		m_KeyOrder.RemoveAt (0);
	}

	public StageselectResource GetData(string _key)
	{
		KeyValuePair<string ,StageselectResource> _stageselectResData = m_CacheList.Where (_tmp => _tmp.Key == _key).FirstOrDefault ();
		// A missing key yields the default pair, whose key and value are both null.
		if (_stageselectResData.Equals (default(KeyValuePair<string ,StageselectResource>)))
		{
			return null;
		} else
		{
			return _stageselectResData.Value;
		}
	}
}
