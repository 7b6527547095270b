/*
 * Loads a Resources asset without blocking the frame. Load starts a Resources.LoadAsync request,
 * and the caller then polls IsFinished, which completes the loader once that request is done.
 * Array assets are the exception: they are read at once with Resources.LoadAll and finish inside
 * Load.
 */
using UnityEngine;
using jp.co.zenvelia.resman.util;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// Resources内のアセットを非同期で読み込む(配列アセットは同期)
    /// </summary>
    public class LocalAssetAsyncLoader : AssetLoaderBase
    {
        private ResourceRequest request;

        public override void Load()
        {
            System.Type type = AssetUtil.GetUnityObjectType(information);
            if (information.asArrayAssets)
            {
                Finish(null, Resources.LoadAll(information.assetPath, type), AssetErrorCode.NONE);
            }
            else
            {
                request = Resources.LoadAsync(information.assetPath, type);
            }
        }

        public override bool IsFinished()
        {
            // The finished check stops Finish from being called a second time. The request stays
            // null for array assets, which Load has already finished.
            if (!finished && request != null && request.isDone)
            {
                Finish(request.asset, null, AssetErrorCode.NONE);
            }
            return finished;
        }
    }
}
