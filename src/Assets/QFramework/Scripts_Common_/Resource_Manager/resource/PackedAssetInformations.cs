/*
 * Overrides HaveChildrenSupported to return true, so this archive asset information reports that
 * it can hold child asset entries.
 */
using UnityEngine;

namespace jp.co.zenvelia.resman.res {

	/// <summary>
	/// 複数のAssetをまとめたアーカイブ(zip)のAsset情報。
	/// 中身のAsset情報はparentにこのインスタンスを持ち、アーカイブ内のパスはそのassetPathと同じ。
	/// ダウンロード後、PackedAssetInformationExtractorで展開する。
	/// </summary>
	public class PackedAssetInformations : AssetInformation {

		public override bool HaveChildrenSupported(){
			return    true;
		}
	}
}
