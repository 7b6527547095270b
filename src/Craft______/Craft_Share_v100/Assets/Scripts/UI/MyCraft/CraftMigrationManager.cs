/*
 * Moves a player's identity and mylist between installs. Save and SaveObject gather the stored
 * UUID and mylist IDs into one dictionary, returned as a JSON string or as the dictionary itself,
 * and Load reads such a JSON string back into the same stores.
 */
using jp.co.lanvivia.physics.craft.webapi;
using System.Collections.Generic;
using System.Linq;

namespace jp.co.lanvivia.physics.craft
{
	public class CraftMigrationManager
	{
		/// <summary>
		/// 移行データのJSON
		/// </summary>
		public static string Save()
		{
			var migrationData = new Dictionary<string, object>();

			// UUID
			if (string.IsNullOrEmpty(QCraftWebApiPreference.UUID))
				migrationData.Add("uuid", string.Empty);
			else
				migrationData.Add("uuid", QCraftWebApiPreference.UUID);
			
			// マイリストID
			migrationData.Add("mylist", CraftDataManager.GetMylistIDList());

			return MiniJSON.Json.Serialize(migrationData);
		}

		public static object SaveObject()
		{
			var migrationData = new Dictionary<string, object>();

			// UUID
			if (string.IsNullOrEmpty(QCraftWebApiPreference.UUID))
				migrationData.Add("uuid", string.Empty);
			else
				migrationData.Add("uuid", QCraftWebApiPreference.UUID);

			// マイリストID
			migrationData.Add("mylist", CraftDataManager.GetMylistIDList());

			return migrationData;
		}

		/// <summary>
		/// 取得したJSONからデータを戻す
		/// </summary>
		/// <param name="_json"></param>
		public static void Load(string _json)
		{
			// Load needs both uuid and mylist keys; mylist numbers come back as long and are
			// narrowed to int.
			Dictionary<string, object> migrationData = MiniJSON.Json.Deserialize(_json) as Dictionary<string, object>;

			// UUID
			QCraftWebApiPreference.UUID = (string)migrationData["uuid"];

			// マイリストID
			CraftDataManager.SetMylistIDList(((List<object>)migrationData["mylist"]).Select(delegate (object o) { return (int)(long)o; }).ToList());
		}
	}
}
