/*
 * Points the base asset bundle file loader at a file under StreamingAssets by joining that folder
 * with the asset's relative path.
 */
using System.IO;
using UnityEngine;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// StreamingAssetsのアセットバンドルから読み込む
    /// </summary>
    public class StreamingAssetsLoader : AssetBundleFileLoader
    {
        protected override string GetFilePath()
        {
            return Path.Combine(Application.streamingAssetsPath, information.assetPath);
        }
    }
}
