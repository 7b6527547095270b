/*
 * Builds the project-relative folders and file names for asset information data and asset files,
 * all under one QAssets root. Each tree is split into a download subtree ("External") and a
 * built-in subtree ("Resources"). The two lookup methods follow the same steps: pick the base
 * folder from the asset location, then append the folder name that AssetUtil gives for the asset
 * type. A helper also makes a version string from the current local time.
 */
using System;
using System.IO;
using UnityEngine;
using jp.co.zenvelia.resman.res;
using jp.co.zenvelia.resman.util;
/// <summary>
/// AssetInformationデータの設定値。
/// </summary>
namespace jp.co.zenvelia.resman.constants {

	/// <summary>
	/// Static readonly initializers run in textual order, so a path built from another constant
	/// must stay below it; moved above its source, it would pass null to Path.Combine and fail
	/// during type initialization. Path.Combine joins with the platform's directory separator, so
	/// results differ between Windows and other hosts; for example the built-in information folder
	/// is Assets/QAssets/AssetInformations/Resources.
	/// </summary>
	public static class AssetInformationConstants {
		/// <summary>
		/// QAssetsフォルダのProject内でのパス。
		/// </summary>
		public static readonly string QASSETS_BASEDIR_IN_PROJECT = "Assets/QAssets";

		/// <summary>
		/// Asset Informationデータが入っているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSETINFO_BASEDIR_IN_PROJECT =  Path.Combine( QASSETS_BASEDIR_IN_PROJECT, "AssetInformations" );

		/// <summary>
		/// Packed Asset Informationデータが入っているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string PACKED_ASSETINFO_BASEDIR_IN_PROJECT =  Path.Combine( QASSETS_BASEDIR_IN_PROJECT, "PackedAssetInformations" );

		/// <summary>
		/// Asset Informationデータが入っているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSETINFO_DL_DATA_BASEDIR_IN_PROJECT =  Path.Combine( ASSETINFO_BASEDIR_IN_PROJECT, "External" );

		/// <summary>
		/// Asset Informationデータが入っているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSETINFO_LOCAL_DATA_BASEDIR_IN_PROJECT =  Path.Combine( ASSETINFO_BASEDIR_IN_PROJECT, "Resources" );

		/// <summary>
		/// Asset Informationデータが入っているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSETINFO_PACKED_DATA_BASEDIR_IN_PROJECT =  Path.Combine( ASSETINFO_BASEDIR_IN_PROJECT, "External" );
	
		/// <summary>
		/// Assetファイルが配置されているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSETFILE_BASEDIR_IN_PROJECT =  Path.Combine( QASSETS_BASEDIR_IN_PROJECT, "AssetFiles" );

		/// <summary>
		/// ダウンロード用Assetファイルが配置されているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSET_DL_DATA_BASEDIR_IN_PROJECT =  Path.Combine( ASSETFILE_BASEDIR_IN_PROJECT, "External" );

		/// <summary>
		/// 組み込みAssetファイルが配置されているフォルダのProject内でのパス。
		/// </summary>
		public static readonly string ASSET_LOCAL_DATA_BASEDIR_IN_PROJECT =  Path.Combine( ASSETFILE_BASEDIR_IN_PROJECT, "Resources" );

		
		/// <summary>
		/// Asset Informationファイル名。
		/// </summary>
		public static readonly string ALL_ASSET_INFORMATION_NAME = "assetinformations";

		/// <summary>
		/// AllAssetInformationファイル名。
		/// </summary>
		public static readonly string ALL_ASSET_INFORMATION_FILENAME = Path.Combine( ASSETFILE_BASEDIR_IN_PROJECT, ALL_ASSET_INFORMATION_NAME );

		/// <summary>
		/// バージョン文字列の日付書式。
		/// </summary>
		public static readonly string DEFAULT_VERSION_DATEFORMAT = "yyyy-MMdd-HH:mm";

		/// <summary>
		/// Returns the current local time formatted with DEFAULT_VERSION_DATEFORMAT.
		/// </summary>
		public static string GenerateVersionFromCurrentDate( )
		{
			// In the composite item only the first colon ends the index; the rest is a custom
			// DateTime format in which ':' is the current culture's time separator.
			return String.Format( "{0:" + DEFAULT_VERSION_DATEFORMAT + "}" , DateTime.Now );
		}

		public static string GetAssetInformationDirectory( AssetType type , AssetLocation location){
			// The download folder is the default, so every location other than Local resolves
			// here.
			string dir = ASSETINFO_DL_DATA_BASEDIR_IN_PROJECT;
			if( location == AssetLocation.Local ){
				dir = ASSETINFO_LOCAL_DATA_BASEDIR_IN_PROJECT;
			}
			// For a Local asset this gives Assets/QAssets/AssetInformations/Resources followed by
			// the type's subfolder.
			return Path.Combine( dir, AssetUtil.GetSubFolderName( type ) );
		}

		public static string GetAssetFileDirectory( AssetType type , AssetLocation location ){
			// Mirrors GetAssetInformationDirectory but under AssetFiles, so information and file
			// folders for one type and location stay parallel.
			string dir = ASSET_DL_DATA_BASEDIR_IN_PROJECT;
			if( location == AssetLocation.Local ){
				dir = ASSET_LOCAL_DATA_BASEDIR_IN_PROJECT;
			}
			// For a non-Local asset this gives Assets/QAssets/AssetFiles/External followed by the
			// type's subfolder.
			return Path.Combine( dir, AssetUtil.GetSubFolderName( type ) );
		}
	}
}
