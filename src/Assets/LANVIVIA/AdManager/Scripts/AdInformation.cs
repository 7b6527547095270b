/*
 * Describes one ad network's spot settings as a Unity asset, with one subclass per network. Each
 * subclass reports a fixed AdNetwork value and writes its fields either as a JSON object through
 * MiniJSON or as one comma-separated line of alternating keys and values. It reads them back from
 * a string table. JSON, the CSV line and RestoreSpotInfo use the same key names, so a table built
 * by pairing the CSV items restores the fields that were written.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jp.co.lanvivia.ad
{
	/// <summary>
	/// アドネットワークごとの広告枠の情報(スポット設定の一項目)
	/// ネイティブ側にはJSONかCSVにして渡し、CSVの「キー,値」の表から戻す
	/// </summary>
	public abstract class AdInformation : ScriptableObject
	{
		/// <summary>
		/// Each subclass returns a constant, so the network is decided by which subclass the asset
		/// is.
		/// </summary>
		public abstract AdNetwork GetAdNetwork();

		public abstract string SerializeSpotInfoJson();

		public abstract string SerializeSpotInfoCSV();

		/// <summary>
		/// Implementations read keys with the dictionary indexer, so a missing key throws
		/// KeyNotFoundException, and any field assigned before that key has already changed.
		/// </summary>
		public abstract void RestoreSpotInfo(Dictionary<string, string> table);
	}

	public class NendAdInformation : AdInformation
	{
		public int spotId;
		public string apiKey;

		public override AdNetwork GetAdNetwork()
		{
			return AdNetwork.Nend;
		}

		public override string SerializeSpotInfoJson()
		{
			var spotinfo = new Dictionary<string, object>();
			spotinfo.Add("spotId", spotId);
			spotinfo.Add("apiKey", apiKey);
			// spotId is boxed as an int here, so MiniJSON writes it as a number, while the other
			// networks write all their ids as strings.
			return MiniJSON.Json.Serialize(spotinfo);
		}

		public override string SerializeSpotInfoCSV()
		{
			// With spotId 123 and apiKey "abc" this yields "spotId,123,apiKey,abc"; values are
			// inserted as they are, without quoting.
			return string.Format("spotId,{0},apiKey,{1}", spotId, apiKey);
		}

		public override void RestoreSpotInfo(Dictionary<string, string> table)
		{
			// int.Parse throws FormatException if the stored text is not a whole number, e.g.
			// "12a".
			spotId = int.Parse(table["spotId"]);
			apiKey = table["apiKey"];
		}
	}
	
	public class FiveAdInformation : AdInformation
	{
		public string applicationId;
		public string spotId;

		public override AdNetwork GetAdNetwork()
		{
			return AdNetwork.Five;
		}

		public override string SerializeSpotInfoJson()
		{
			var spotinfo = new Dictionary<string, object>();
			spotinfo.Add("applicationId", applicationId);
			spotinfo.Add("spotId", spotId);
			return MiniJSON.Json.Serialize(spotinfo);
		}
		
		public override string SerializeSpotInfoCSV()
		{
			return string.Format("applicationId,{0},spotId,{1}", applicationId, spotId);
		}

		public override void RestoreSpotInfo(Dictionary<string, string> table)
		{
			applicationId = table["applicationId"];
			spotId = table["spotId"];
		}
	}

	public class ChartboostAdInformation : AdInformation
	{
		public string appId;
		public string appSignature;

		public override AdNetwork GetAdNetwork()
		{
			return AdNetwork.Chartboost;
		}
		
		public override string SerializeSpotInfoJson()
		{
			var spotinfo = new Dictionary<string, object>();
			spotinfo.Add("appId", appId);
			spotinfo.Add("appSignature", appSignature);
			return MiniJSON.Json.Serialize(spotinfo);
		}

		public override string SerializeSpotInfoCSV()
		{
			return string.Format("appId,{0},appSignature,{1}", appId, appSignature);
		}

		public override void RestoreSpotInfo(Dictionary<string, string> table)
		{
			appId = table["appId"];
			appSignature = table["appSignature"];
		}
	}

	public class ImobileAdInformation : AdInformation
	{
		public string publisherId;
		public string mediaId;
		public string spotId;

		public override AdNetwork GetAdNetwork()
		{
			return AdNetwork.iMobile;
		}

		public override string SerializeSpotInfoJson()
		{
			var spotinfo = new Dictionary<string, object>();
			spotinfo.Add("publisherId", publisherId);
			spotinfo.Add("mediaId", mediaId);
			spotinfo.Add("spotId", spotId);
			return MiniJSON.Json.Serialize(spotinfo);
		}
		
		public override string SerializeSpotInfoCSV()
		{
			return string.Format("publisherId,{0},mediaId,{1},spotId,{2}", publisherId, mediaId, spotId);
		}

		public override void RestoreSpotInfo(Dictionary<string, string> table)
		{
			publisherId = table["publisherId"];
			mediaId = table["mediaId"];
			spotId = table["spotId"];
		}
	}
}
