/*
 * Places an asset can come from; Local, at 0, is the default.
 */
namespace jp.co.zenvelia.resman.res
{
    public enum AssetLocation
    {
        Local,
        Downloaded,
        StreamingAssets
    }
}
