/*
 * Numbering starts at 1, so AllAssetInformations is 1, CraftParts is 13, and a zero-initialized
 * AssetType matches no member.
 */
namespace jp.co.zenvelia.resman.res
{
    public enum AssetType
    {
        AllAssetInformations = 1,
        PackedAsset,
        AssetBundleManifest,
        AssetBundle,
        ScriptableObject,
        Binary,
        UI,
        Question,
        Audio,
        Sprite,
        StageComposition,
        CraftPartsMaster,
        CraftParts
    }
}
