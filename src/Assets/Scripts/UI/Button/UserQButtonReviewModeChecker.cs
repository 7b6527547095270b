/*
 * In review mode, replaces the attached ButtonScript's normal and pressed sprites with review
 * variants loaded through the asset load manager. Both loaded assets are released when the object
 * is destroyed.
 */
using UnityEngine;

public class UserQButtonReviewModeChecker : MonoBehaviour
{
    private jp.co.zenvelia.resman.res.GameAsset defaultAsset;
    private jp.co.zenvelia.resman.res.GameAsset downAsset;

    private jp.co.zenvelia.resman.res.AssetLoadManager loadManager;
    // Use this for initialization
    void Start()
    {
        loadManager = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
        if(GameData.IsReviewMode)
        {
            defaultAsset = loadManager.GetAsset(SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Q_Official_Review_posi));
            downAsset = loadManager.GetAsset(SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Q_Official_Review_nega));
            ButtonScript script = this.gameObject.GetComponent<ButtonScript>();
            script.ChangeDefaultSprite(defaultAsset.Asset as Sprite, downAsset.Asset as Sprite);
        }
    }

    /// <summary>
    /// Assets are released only if they were loaded, which happens only in review mode. Each field
    /// then takes whatever ReleaseAssetRef returns.
    /// </summary>
    void OnDestroy() {
        if(defaultAsset != null) {
            defaultAsset = loadManager.ReleaseAssetRef(defaultAsset);
        }
        if(downAsset != null) {
            downAsset = loadManager.ReleaseAssetRef(downAsset);
        }
    }
}
