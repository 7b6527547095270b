/*
 * Holds the result of one asset load. Loaders fill Asset, AllAssets, Result and Finished, and
 * Available is true only for a finished, successful load whose main asset is not null. The
 * constructor and Dispose set AllAssets to an empty array rather than null, so callers can iterate
 * it without checking.
 */
using System;
using UnityEngine;

namespace jp.co.zenvelia.resman.res
{
    /// <summary>
    /// 読み込んだアセットの参照カウント付きハンドル。
    /// AssetLoadManager.GetAssetが返し、ReleaseAssetRefで参照が0になると破棄される
    /// </summary>
    public class GameAsset : IDisposable
    {
        public UnityEngine.Object Asset { get; set; }

        public UnityEngine.Object[] AllAssets { get; set; }

        /// <summary>
        /// 読み込みが終わったか(失敗も含む)
        /// </summary>
        public bool Finished { get; set; }

        /// <summary>
        /// 参照カウントの対象外(破棄しない)
        /// </summary>
        public bool Protect { get; set; }

        public int RefCount { get; set; }

        public AssetInformation AssetInformation { get; set; }

        public GameAssetResult Result { get; set; }

        /// <summary>
        /// 読み込みに成功して使える状態か
        /// </summary>
        public bool Available
        {
            get { return Finished && Result == GameAssetResult.SUCCESS && Asset != null; }
        }

        public GameAsset(AssetInformation info)
        {
            AssetInformation = info;
            AllAssets = new UnityEngine.Object[0];
            Result = GameAssetResult.NONE;
        }

        /// <summary>
        /// Only drops the references; nothing here unloads the objects.
        /// </summary>
        public void Dispose()
        {
            Asset = null;
            AllAssets = new UnityEngine.Object[0];
        }
    }
}
