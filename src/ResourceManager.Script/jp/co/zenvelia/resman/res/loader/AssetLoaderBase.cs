/*
 * Shared state for a loader component. SetAssetInformation must be called first, because it
 * creates the GameAsset that Finish fills. A subclass starts its work in Load and ends it with one
 * call to Finish, which sets the GameAsset together with this loader's result and finished flag.
 * Callers poll IsFinished and then read GetAsset and GetResult.
 */
using UnityEngine;

namespace jp.co.zenvelia.resman.res.loader
{
    /// <summary>
    /// ローダーの共通部分。AssetLoadManager.CreateLoaderがGameObjectに付け、
    /// 読み込みが終わるとDispose()でGameObjectごと破棄する(GameAssetは残る)
    /// </summary>
    public abstract class AssetLoaderBase : MonoBehaviour, IAssetLoader
    {
        protected AssetInformation information;
        protected GameAsset asset;
        protected AssetErrorCode result = AssetErrorCode.NONE;
        protected bool finished;

        public GameAsset GetAsset()
        {
            return asset;
        }

        public abstract void Load();

        public virtual bool IsFinished()
        {
            return finished;
        }

        public AssetErrorCode GetResult()
        {
            return result;
        }

        public void SetAssetInformation(AssetInformation info)
        {
            information = info;
            asset = new GameAsset(info);
        }

        public AssetInformation GetAssetInformation()
        {
            return information;
        }

        public void Dispose()
        {
            // Unity's overloaded null check is false once this component is destroyed, so a second
            // Dispose does not call Destroy again.
            if (this != null)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// 読み込み結果をGameAssetに入れて終了する
        /// (_allAssetsがnullなら_assetだけの配列、_assetがnullなら配列の先頭)
        /// </summary>
        protected void Finish(Object _asset, Object[] _allAssets, AssetErrorCode _error)
        {
            // Makes the two arguments consistent. Example: (x, null) gives [x]; (null, [a, b])
            // makes a the main asset; (null, null) gives an empty array and, if no error was
            // given, NOT_FOUND.
            if (_allAssets == null)
            {
                _allAssets = _asset != null ? new Object[] { _asset } : new Object[0];
            }
            if (_asset == null && _allAssets.Length > 0)
            {
                _asset = _allAssets[0];
            }
            if (_error == AssetErrorCode.NONE && _asset == null)
            {
                _error = AssetErrorCode.NOT_FOUND;
            }

            asset.Asset = _asset;
            asset.AllAssets = _allAssets;
            // Only NONE becomes SUCCESS; every error code becomes FAILED.
            asset.Result = _error == AssetErrorCode.NONE ? GameAssetResult.SUCCESS : GameAssetResult.FAILED;
            asset.Finished = true;
            result = _error;
            finished = true;

            if (_error != AssetErrorCode.NONE)
            {
                Debug.LogWarning("Asset load failed(" + _error + "): " + information.assetPath);
            }
        }
    }
}
