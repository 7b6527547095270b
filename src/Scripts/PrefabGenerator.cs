/*
 * Loads prefabs from Resources/Prefab and instantiates them at a world position with identity
 * rotation. Each loaded prefab is cached by path. A shared instance is created on first access,
 * but the public constructor also allows separate generators, each with its own cache.
 */
using System.Collections.Generic;
using UnityEngine;

//============================================
//
//  プレハブ生成クラス
//      シングルトンパターンです
//
//============================================

public class PrefabGenerator
{
    private Dictionary<string, GameObject> prefabDictionary;
    public PrefabGenerator()
    {
        prefabDictionary = new Dictionary<string, GameObject>();
    }

    private static PrefabGenerator _instance;
    public static PrefabGenerator instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PrefabGenerator();
            }
            return _instance;
        }
    }

    /// <summary>
    /// プレハブを引数のパスから読み込んで、ワールド座標で指定した位置に生成します。
    /// </summary>
    /// <param name="prefab">Resources/Prefabからのファイルパスを入れてください。</param>
    /// <param name="pos">生成位置</param>
    /// <returns>生成したプレハブをGameObject型で返します。</returns>
    public GameObject Create(string prefab, Vector3 pos)
    {
        string path = "Prefab/" + prefab;
        if (!prefabDictionary.ContainsKey(path))
        {
            // Whatever Resources.Load returns is stored, null for a missing path included, so
            // later calls for that path never load it again.
            prefabDictionary.Add(path, Resources.Load<GameObject>(path));
        }
        return (GameObject)Object.Instantiate(prefabDictionary[path], pos, Quaternion.identity);
    }
}
