/*
 * Stores the metadata for one asset: version, file kind, name, path, location, type, CRC32 and
 * loading flags, plus an optional parent entry. As a ScriptableObject it is serialized by Unity.
 * SetValue fills every field except the parent in one call. Copy and CopyTo transfer the same set
 * of fields between two instances. A virtual hook lets subclasses declare support for child
 * entries.
 */
using UnityEngine;
using jp.co.zenvelia.attribute;
using jp.co.zenvelia.resman.net;

namespace jp.co.zenvelia.resman.res {
	/// <summary>
	/// Asset情報を格納したクラス。
	/// </summary>
	public class AssetInformation : ScriptableObject {
		/// <summary>
		/// 親のAsset情報。
		/// </summary>
		[ReadonlyOnInspector]
		public AssetInformation parent;


		/// <summary>
		/// アセットのバージョン。
		/// </summary>
		public string version;
		
		/// <summary>
		/// アセットのファイル種別。
		/// </summary>
		public FileType fileType;

		/// <summary>
		/// アセットの呼び出し名。
		/// </summary>
		public string assetName;

		/// <summary>
		/// アセットのパス。
		/// </summary>
		public string assetPath;

		/// <summary>
		/// アセットの配置区分。
		/// </summary>
		public AssetLocation assetLocation;
		
		/// <summary>
		/// アセットの種類。
		/// </summary>
		public AssetType assetType;
		
		/// <summary>
		/// CRC32値。
		/// </summary>
		[ReadonlyOnInspector]
		public uint crc32;
		
		/// <summary>
		/// 配列アセットかどうか。
		/// </summary>
		public bool asArrayAssets;

		/// <summary>
		/// 非同期ロードに対応するか。
		/// </summary>
		public bool enabledLoadAsync = true;
	

		/// <summary>
		/// 値をset。
		/// </summary>
		public void SetValue(  FileType fileType ,AssetLocation assetLocation, AssetType assetType, string assetPath, string assetName="", uint crc=0 ,string version="",bool asArrayAssets=false, bool enabledLoadAsync=false) {
			// parent is not touched. Omitting the last argument sets enabledLoadAsync to false,
			// overriding the field's initial true.
			this.fileType = fileType;
			this.assetLocation = assetLocation;
			this.assetType     = assetType;
			this.assetPath     = assetPath;
			this.assetName     = assetName;
			this.crc32         = crc;
			this.version       = version;
			this.asArrayAssets = asArrayAssets;
			this.enabledLoadAsync = enabledLoadAsync;
		}

		public void CopyTo( AssetInformation dest ){
			// Delegates to the static Copy with this instance as the source.
			AssetInformation.Copy( this, dest );
		}

		
		/// <summary>
		/// 値を全て、写す。
		/// </summary>
		public static void Copy( AssetInformation src, AssetInformation dest ){
			// Both arguments must be non-null. Every value field is overwritten, but dest keeps
			// its own parent reference.
			dest.version = src.version;
			dest.fileType   = src.fileType;
			dest.assetName = src.assetName;
			dest.assetPath = src.assetPath;
			dest.assetLocation = src.assetLocation;
			dest.assetType = src.assetType;
			dest.crc32     = src.crc32;
			dest.asArrayAssets = src.asArrayAssets;
			dest.enabledLoadAsync   = src.enabledLoadAsync;
		}


		/// <summary>
		/// The base class reports no child support; subclasses can override this to return true.
		/// </summary>
		public virtual bool HaveChildrenSupported(){
			return    false;
		}
	}
}
