/*
 * File kinds with values 0 to 3; AssetBundle is the default.
 */
namespace jp.co.zenvelia.resman.res
{
    public enum FileType
    {
        AssetBundle,
        Asset,
        PackedAssetBundle,
        Binary
    }
}
