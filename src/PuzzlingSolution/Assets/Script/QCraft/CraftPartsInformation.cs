using jp.co.zenvelia.resman.res;

namespace jp.co.lanvivia.qcraft
{
	/// <summary>
	/// クラフトパーツの情報(UUID とパーツのアセット)
	/// </summary>
	[System.Serializable]
	public class CraftPartsInformation
	{
		/// <summary>
		/// パーツの UUID(作品データの parts_base_name)
		/// </summary>
		public string uuid;

		/// <summary>
		/// パーツのプレハブのアセット情報
		/// </summary>
		public AssetInformation parts;
	}
}
