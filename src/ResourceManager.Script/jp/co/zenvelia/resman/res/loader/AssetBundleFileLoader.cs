/*
 * Loads from an asset bundle file whose path a subclass supplies. The bundle is opened
 * asynchronously, and the loader then returns the bundle itself, all assets of the requested type,
 * or the single named asset, passing the result to Finish. Any file type other than AssetBundle
 * fails at once with NOT_SUPPORTED.
 */
using System.Collections;
using UnityEngine;
using jp.co.zenvelia.resman.util;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// アセットバンドルのファイルから読み込むローダーの共通部分。
    /// 種別がAssetBundleならバンドル自体を、それ以外はassetName(配列アセットなら全部)を取り出して返す
    /// </summary>
    public abstract class AssetBundleFileLoader : AssetLoaderBase
    {
        /// <summary>
        /// 読み込むファイルのパス
        /// </summary>
        protected abstract string GetFilePath();

        public override void Load()
        {
            if (information.fileType != FileType.AssetBundle)
            {
                Finish(null, null, AssetErrorCode.NOT_SUPPORTED);
                return;
            }
            StartCoroutine(LoadAssetBundle());
        }

        private IEnumerator LoadAssetBundle()
        {
            AssetBundleCreateRequest bundleRequest = AssetBundle.LoadFromFileAsync(GetFilePath());
            yield return bundleRequest;

            AssetBundle bundle = bundleRequest.assetBundle;
            // A missing or unreadable file gives a null bundle and ends the load with NOT_FOUND.
            if (bundle == null)
            {
                Finish(null, null, AssetErrorCode.NOT_FOUND);
                yield break;
            }

            System.Type type = AssetUtil.GetUnityObjectType(information);
            // When the bundle itself is requested, it is returned without being unloaded.
            if (type == typeof(AssetBundle))
            {
                Finish(bundle, null, AssetErrorCode.NONE);
                yield break;
            }

            if (information.asArrayAssets)
            {
                AssetBundleRequest request = bundle.LoadAllAssetsAsync(type);
                yield return request;
                Finish(null, request.allAssets, AssetErrorCode.NONE);
            }
            else
            {
                AssetBundleRequest request = bundle.LoadAssetAsync(information.assetName, type);
                yield return request;
                Finish(request.asset, null, AssetErrorCode.NONE);
            }
            // Unload(false) frees the bundle's file data but keeps the assets already loaded from
            // it, which stay in the GameAsset.
            bundle.Unload(false);
        }
    }
}
