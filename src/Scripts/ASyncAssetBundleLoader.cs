using UnityEngine;

///<summary>
///AssetBundle操作管理用インターフェイス
///(This is a interface for operating control)
///-ロード中経過時間を通知
///-ロードアイテムファイル名を通知
///-ロード成功を通知
///-ロード失敗を通知
///</summary>
public interface IAssetBundleDownloadListener
{
    void OnLoadAsset(float pProgress, string pFilename);
    void OnLoadFinished();
    void OnLoadFailed(string pMessage);
}
