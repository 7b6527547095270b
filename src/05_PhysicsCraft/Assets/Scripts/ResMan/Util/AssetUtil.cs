/*
 * Helpers that map asset metadata to file locations, Unity types and asset bundle names for the
 * resource manager. Paths come in two kinds: the Android jar: URL into the APK's assets folder for
 * streaming assets, and a "dl" folder for downloads. The download folder is on external storage
 * when that storage is mounted and under persistentDataPath otherwise. ConvertRelativePath fills
 * AssetInformation.assetPath from the type's subfolder and either the plain asset name or a
 * lowercased bundle name, and the download helpers then append that path. Type and extension
 * lookups are plain switches over AssetType.
 */
using System;
using System.IO;
using jp.co.zenvelia.resman.res;
using UnityEngine;

namespace jp.co.zenvelia.resman.util
{
    public static class AssetUtil
    {
        /// <summary>
        /// StreamingAssetsのパスを取得する
        /// </summary>
        /// <param name="resourcePath">リソースの相対パス</param>
        /// <returns></returns>
        public static string GetStreamingAssetsPath(string resourcePath = "")
        {
            string _path = string.Empty;
            _path = "jar:file://" + Application.dataPath + "!/assets/";
            return _path + resourcePath;
        }

        /// <summary>
        /// ダウンロードしたアセットのパスを取得する
        /// </summary>
        /// <param name="info">アセット情報(null:ダウンロードフォルダ)</param>
        /// <returns></returns>
        public static string GetDownloadedAssetPath(AssetInformation info = null)
        {
            string _dirPath = string.Empty;
            // Each Java proxy is wrapped in a using block so its reference is released when the
            // lookup ends.
            using (AndroidJavaClass _unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject _activity = _unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    using (AndroidJavaClass _environment = new AndroidJavaClass("android.os.Environment"))
                    {
                        string _state = _environment.CallStatic<string>("getExternalStorageState");
                        // Only the exact state string "mounted" chooses external storage; any
                        // other state falls back to persistentDataPath/dl.
                        if (string.Compare(_state, "mounted") == 0)
                        {
                            // getExternalFilesDir(null) gives the app-specific external files
                            // root; its canonical path plus "dl" becomes the download folder.
                            using (AndroidJavaObject _filesDir = _activity.Call<AndroidJavaObject>("getExternalFilesDir", null))
                            {
                                _dirPath = Path.Combine(_filesDir.Call<string>("getCanonicalPath"), "dl");
                            }
                        }
                        else
                        {
                            _dirPath = Path.Combine(Application.persistentDataPath, "dl");
                        }
                    }
                }
            }

            // A null info returns the download folder itself, which DeleteDownloadedAssetDir
            // relies on; otherwise assetPath, as set by ConvertRelativePath, is appended.
            if (info == null)
            {
                return _dirPath;
            }
            return Path.Combine(_dirPath, info.assetPath);
        }

        /// <summary>
        /// ダウンロードしたアセットが存在するか
        /// </summary>
        /// <param name="info">アセット情報</param>
        /// <returns></returns>
        public static bool ExistDownloadedAsset(AssetInformation info)
        {
            // Only assets located in Downloaded may be checked; any other location throws
            // ArgumentException instead of returning false.
            if (info.assetLocation != AssetLocation.Downloaded)
            {
                throw new ArgumentException("info.assetLocation is invalid : " + info.assetLocation.ToString());
            }
            return File.Exists(GetDownloadedAssetPath(info));
        }

        public static Type GetUnityObjectType(AssetInformation inf)
        {
            return GetUnityObjectType(inf.assetType);
        }

        /// <summary>
        /// アセット種別に対応する型を取得する
        /// </summary>
        /// <param name="assetType">アセット種別</param>
        /// <returns></returns>
        public static Type GetUnityObjectType(AssetType assetType)
        {
            // UI, CraftParts and Question all load as GameObject; an AssetType with no case gives
            // null, which callers have to handle.
            switch (assetType)
            {
                case AssetType.AllAssetInformations:
                    return typeof(AllAssetInformations);
                case AssetType.AssetBundleManifest:
                    return typeof(AssetBundleManifest);
                case AssetType.AssetBundle:
                    return typeof(AssetBundle);
                case AssetType.UI:
                    return typeof(GameObject);
                case AssetType.CraftParts:
                    return typeof(GameObject);
                case AssetType.Question:
                    return typeof(GameObject);
                case AssetType.Audio:
                    return typeof(AudioClip);
                case AssetType.Sprite:
                    return typeof(Sprite);
                case AssetType.StageComposition:
                    return typeof(jp.co.lanvivia.physics.data.StageComposition);
                case AssetType.ScriptableObject:
                    return typeof(ScriptableObject);
                case AssetType.PackedAsset:
                    return typeof(PackedAssetInformations);
                case AssetType.CraftPartsMaster:
                    return typeof(jp.co.lanvivia.qcraft.CraftPartsMaster);
                case AssetType.Binary:
                    return typeof(TextAsset);
                default:
                    return null;
            }
        }

        /// <summary>
        /// アセット情報の相対パスを設定する
        /// </summary>
        /// <param name="inf">アセット情報</param>
        public static void ConvertRelativePath(AssetInformation inf)
        {
            // The subfolder is the AssetType's enum name, e.g. Sprite gives "Sprite".
            string _subFolder = GetSubFolderName(inf);
            switch (inf.assetLocation)
            {
                case AssetLocation.Local:
                    // Local assets keep the asset name unchanged under the subfolder, with no
                    // extension and no lowercasing.
                    inf.assetPath = Path.Combine(_subFolder, inf.assetName);
                    break;
                case AssetLocation.Downloaded:
                case AssetLocation.StreamingAssets:
                    // Downloaded and streaming assets get a path only when they are asset bundles;
                    // other file types, and any other location, leave assetPath as it was. The
                    // whole path is lowercased, e.g. Sprite with the name "Icon" gives
                    // "sprite/icon.spr".
                    if (inf.fileType == FileType.AssetBundle)
                    {
                        inf.assetPath = Path.Combine(_subFolder, ToAssetBundleName(inf)).ToLower();
                    }
                    break;
            }
        }

        /// <summary>
        /// アセットバンドル名を取得する
        /// </summary>
        public static string ToAssetBundleName(string assetName, FileType fileType, AssetType assetType)
        {
            string _extension = string.Empty;
            if (fileType == FileType.AssetBundle)
            {
                // The extension is added only for asset bundles; other file types get just the
                // lowercased name, e.g. "Data" as a non-bundle Binary gives "data".
                _extension = "." + GetAssetBundleFileExtension(assetType);
            }
            return assetName.ToLower() + _extension;
        }

        /// <summary>
        /// アセットバンドルの拡張子を取得する
        /// </summary>
        /// <param name="type">アセット種別</param>
        /// <returns></returns>
        public static string GetAssetBundleFileExtension(AssetType type)
        {
            // Types without a case log a warning and return an empty string, and ToAssetBundleName
            // then produces a name ending in ".".
            string _extension = string.Empty;
            switch (type)
            {
                case AssetType.AllAssetInformations:
                    _extension = "infos";
                    break;
                case AssetType.AssetBundleManifest:
                    _extension = "abmanifest";
                    break;
                case AssetType.UI:
                    _extension = "uiobj";
                    break;
                case AssetType.CraftParts:
                    _extension = "parts";
                    break;
                case AssetType.Question:
                    _extension = "q";
                    break;
                case AssetType.Audio:
                    _extension = "aud";
                    break;
                case AssetType.Sprite:
                    _extension = "spr";
                    break;
                case AssetType.StageComposition:
                    _extension = "stagecomposition";
                    break;
                case AssetType.PackedAsset:
                    _extension = "pak";
                    break;
                case AssetType.CraftPartsMaster:
                    _extension = "cp";
                    break;
                case AssetType.ScriptableObject:
                    _extension = "sobj";
                    break;
                case AssetType.Binary:
                    _extension = "bin";
                    break;
                default:
                    Debug.LogWarning("Unknown Type: " + type);
                    break;
            }
            return _extension;
        }

        public static string GetSubFolderName(AssetInformation inf)
        {
            return GetSubFolderName(inf.assetType);
        }

        public static string ToAssetBundleName(AssetInformation info)
        {
            return ToAssetBundleName(info.assetName, info.fileType, info.assetType);
        }

        public static string GetSubFolderName(AssetType type)
        {
            // Uses the enum member name as written, so renaming an AssetType member changes every
            // subfolder and bundle path built from it.
            return type.ToString();
        }

        /// <summary>
        /// ダウンロードフォルダを削除する
        /// </summary>
        /// <returns>true:成功, false:失敗</returns>
        public static bool DeleteDownloadedAssetDir()
        {
            // Deletes the whole download folder recursively; any exception, such as one for a
            // missing folder, is logged and reported as false.
            string _dirPath = GetDownloadedAssetPath(null);
            bool _result;
            try
            {
                Directory.Delete(_dirPath, true);
                _result = true;
            }
            catch (Exception e)
            {
                Debug.LogError("rmdir Error: " + e.Message + ", " + e.StackTrace);
                _result = false;
            }
            return _result;
        }
    }
}
