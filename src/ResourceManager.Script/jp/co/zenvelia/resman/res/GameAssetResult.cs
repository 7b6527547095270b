/*
 * Load outcome stored in GameAsset.Result. It is NONE until a loader's Finish picks SUCCESS or
 * FAILED.
 */
namespace jp.co.zenvelia.resman.res
{
    public enum GameAssetResult
    {
        NONE,
        SUCCESS,
        FAILED
    }
}
