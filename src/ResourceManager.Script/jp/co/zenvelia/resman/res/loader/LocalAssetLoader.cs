/*
 * Loads a Resources asset synchronously, so the loader is finished when Load returns: array assets
 * come from Resources.LoadAll, single ones from Resources.Load, and each result goes to Finish
 * with no error code.
 */
using UnityEngine;
using jp.co.zenvelia.resman.util;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// Resources内のアセットを同期で読み込む
    /// </summary>
    public class LocalAssetLoader : AssetLoaderBase
    {
        public override void Load()
        {
            System.Type type = AssetUtil.GetUnityObjectType(information);
            if (information.asArrayAssets)
            {
                Finish(null, Resources.LoadAll(information.assetPath, type), AssetErrorCode.NONE);
            }
            else
            {
                Finish(Resources.Load(information.assetPath, type), null, AssetErrorCode.NONE);
            }
        }
    }
}
