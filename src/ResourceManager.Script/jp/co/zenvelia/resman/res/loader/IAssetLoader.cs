/*
 * Contract for a pollable, disposable loader. Load starts the work, IsFinished reports completion,
 * and GetResult and GetAsset read the outcome.
 */
using System;

namespace jp.co.zenvelia.resman.res.loader
{
    public interface IAssetLoader : IDisposable
    {
        GameAsset GetAsset();

        void Load();

        bool IsFinished();

        AssetErrorCode GetResult();

        void SetAssetInformation(AssetInformation info);

        AssetInformation GetAssetInformation();
    }
}
