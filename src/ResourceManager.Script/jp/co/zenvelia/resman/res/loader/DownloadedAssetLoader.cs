/*
 * Reads bundles from the download folder. Only the file path comes from here, through AssetUtil,
 * and AssetBundleFileLoader does the loading.
 */
using jp.co.zenvelia.resman.util;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// ダウンロードフォルダのアセットバンドルから読み込む
    /// </summary>
    public class DownloadedAssetLoader : AssetBundleFileLoader
    {
        protected override string GetFilePath()
        {
            return AssetUtil.GetDownloadedAssetPath(information);
        }
    }
}
