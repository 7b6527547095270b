/*
 * Turns game progress into a versioned JSON string and restores progress from such a string for
 * data takeover. GetSaveData fills the singleton's user, system and per-menu clear records from
 * GameData, and ToJson then serializes them together with the craft data. TransferSaveData accepts
 * an envelope, checks an HMAC-MD5 of its "takeover_data" object and passes that object to
 * Transfer. Transfer rejects saves written by a newer app version and extends page storage when
 * needed. It then writes options, user info, flags and clear counts back into GameData and
 * persists them.
 */
using UnityEngine;
using System.Collections.Generic;
using jp.co.lanvivia.physics.data;
using jp.co.lanvivia.physics.craft;
using MiniJSON;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

	/// <summary>
	/// Per-question record; ToJson emits short keys that Transfer reads back as "index", "clear",
	/// "unlock" and "count".
	/// </summary>
	public class StageClearData
	{
		public int Index {get;set;}
		public int StageClear {get;set;}
		public int StageUnlock {get;set;}
		public int ClearCount {get;set;}

		public object ToJson()
		{
			Dictionary<string,int> data = new Dictionary<string, int>();
			data.Add("index",Index);
			data.Add("clear",StageClear);
			data.Add("unlock",StageUnlock);
			data.Add("count",ClearCount);

			return data;
		}
	}
	
	public class MenuClearData
	{
		public int Index{get;set;}
		public List<StageClearData> pMenuClearData{get;set;}

		public MenuClearData()
		{
			pMenuClearData = new List<StageClearData>();
		}

		/// <summary>
		/// Builds one record per question of menu _index from GameData flags and clear counts.
		/// </summary>
		public void SetParam(int _index)
		{
			for(int i =  0; i < GameData.QUESTION_NUM; ++i)
			{
				StageClearData param = new StageClearData();
				param.Index = i;
				param.StageClear = GameData.CheckFlag(_index,i,true,true) == true ? 1 : 0;
				// Inverted encoding: a set unlock flag is stored as 0 and a missing one as 1;
				// Transfer treats "unlock" == 0 as unlocked.
				param.StageUnlock = GameData.CheckFlag(_index,i,false,true) == true ? 0 : 1;
				// Flat clear-count key, e.g. with QUESTION_NUM 10, menu 2 question 3 gives 23;
				// Transfer rebuilds the same key.
				int key = _index * GameData.QUESTION_NUM + i;
				param.ClearCount = GameData.GetClearCnt(key);

				pMenuClearData.Add(param);
			}
			// Orders records by Index; they are already added in ascending order.
			pMenuClearData.Sort((StageClearData a, StageClearData b) => {
				return a.Index - b.Index;
			});
		}

		public object ToJson()
		{
			Dictionary<string,object> data = new Dictionary<string,object>();
			data.Add("index",Index);
			List<object> json = new List<object>();
			foreach(StageClearData param in pMenuClearData)
			{
				json.Add(param.ToJson());
			}
			data.Add("stage",json);

			return data;
		}
	}
	
	public class UserData
	{
		public string UserID{get;set;}
		public string UnlockKey{get;set;}
		public int UnlockCount{get; set;}

		public UserData()
		{

		}

		public object ToJson()
		{
			Dictionary<string,object> data = new Dictionary<string, object>();
			data.Add("userid",UserID);
			data.Add("key",UnlockKey);
			data.Add("unlockCount",UnlockCount);
			
			return data;
		}
	}

	public class SystemData
	{
		public bool SoundMute{get;set;}
		public int ReviewEnd{get;set;}
		public string AppVersion{get;set;}
		public int MaxPage{get;set;}

		public SystemData()
		{

		}

		public object ToJson()
		{
			Dictionary<string,object> data = new Dictionary<string, object>();
			// Mute becomes 1 or 0 because Transfer reads it back as a long compared with 1.
			data.Add("mute",SoundMute == true ? 1 : 0);
			data.Add("reviewed",ReviewEnd);
			// Transfer runs its app-version check only when this tag equals "google".
			data.Add("platform","google");
			data.Add("appversion",AppVersion);
			data.Add("maxpage",MaxPage);

			return data;
		}
	}
	
	public class SaveData
	{
		public enum TransferResultStatus
		{
			STATUS_SUCCESS 		= 0,
			STATUS_BROKE_DATA 	= 1,
			STATUS_NEED_UPDATE 	= 2,
			STATUS_UNKNOWN 		= 3
		}

		private const string TRANSFER_DATA_KEY = "takeover_data";

		private const string MD5_KEY = "YOUR_HMAC_KEY";

		public const string m_SaveDataVersion = "v1.1.0";

		/// <summary>
		/// Lazily created shared instance returned by GetInstance.
		/// </summary>
		private static SaveData ms_Instance = null;

		public List<MenuClearData> m_MenuClearData = new List<MenuClearData>();
		public UserData m_UserData = new UserData();
		public SystemData m_SystemData = new SystemData();

		public SaveData()
		{

		}

		public static SaveData GetInstance()
		{
			if(ms_Instance == null)
				ms_Instance = new SaveData();
			return ms_Instance;
		}

		public void GetUserData(int _unlockCount)
		{
			m_UserData.UserID = GameData.UserID;
			m_UserData.UnlockKey = GameData.UnlockKey;
			m_UserData.UnlockCount = _unlockCount;
		}

		public void GetSystemData()
		{
			m_SystemData.SoundMute = SingletonScript<SoundManagerScript>.Instance.Mute;
			m_SystemData.ReviewEnd = GameData.IsReviewEnd;
			m_SystemData.AppVersion = UtilityPlugin.GetApplicationVersionName();
			m_SystemData.MaxPage = GameData.ClearFlagCount;
		}

		/// <summary>
		/// Appends ClearFlagCount menu records to m_MenuClearData without clearing it first, so
		/// each call adds another full set.
		/// </summary>
		public void GetSaveData(int _unlockCount)
		{
			GetUserData(_unlockCount);
			GetSystemData();

			for ( int i = 0, flagNum = GameData.ClearFlagCount ; i < flagNum ; ++i )
			{
				MenuClearData menuClearData = new MenuClearData();
				menuClearData.Index = i;
				menuClearData.SetParam( i );

				m_MenuClearData.Add(menuClearData);
			}

			m_MenuClearData.Sort((MenuClearData a, MenuClearData b) => {
				return a.Index - b.Index;
			});
		}

		/// <summary>
		/// Top-level keys are version, userdata, system, quest (one entry per menu) and qcraft.
		/// </summary>
		public string ToJson()
		{
			Dictionary<string,object> data = new Dictionary<string, object>();
			data.Add("version",m_SaveDataVersion);
			data.Add("userdata",m_UserData.ToJson());
			data.Add("system",m_SystemData.ToJson());

			List<object> json = new List<object>();
			foreach(var questData in m_MenuClearData)
			{
				json.Add(questData.ToJson());
			}
			data.Add("quest",json);
			
			data.Add("qcraft", CraftMigrationManager.SaveObject() );
			
			return Json.Serialize(data);
		}

		// JSONをMD5でハッシュ化.
		public string ComputeHMACMD5(string _json)
		{
			UTF8Encoding encoding = new UTF8Encoding();
			HMACMD5 hmacmd5 = new HMACMD5(encoding.GetBytes(MD5_KEY));
			byte[] bs = hmacmd5.ComputeHash( encoding.GetBytes(_json) );
			StringBuilder sb = new StringBuilder();
			foreach (byte b in bs)
			{
				// "x2" writes each of the 16 hash bytes as two lowercase hex digits, 32 characters
				// in all, so _md5 must use the same case to match.
				sb.Append(b.ToString("x2"));
			}
			return sb.ToString();
		}

		//JSON文字、MD5文字をDictionaryに変換
		//MD5比較して真.不必要な情報を削除後、jsonに保存.
		public TransferResultStatus TransferSaveData(string _json,string _md5)
		{
			Debug.Log("TRANSFER_MD5_DATA : " + _md5);
			Debug.Log("TRANSFER_SAVE_DATA ; " + _json);

			// The input must be a JSON object with a "takeover_data" member; otherwise it is
			// reported as broken data.
			Dictionary<string,object> dicData = Json.Deserialize(_json) as Dictionary<string,object>;
			if( dicData == null || dicData.ContainsKey(TRANSFER_DATA_KEY) == false )
				return TransferResultStatus.STATUS_BROKE_DATA;

			Dictionary<string,object> data = dicData[TRANSFER_DATA_KEY] as Dictionary<string,object>;

			// The hash is computed over MiniJSON's re-serialization of the inner object, so the
			// sender has to have hashed that same text.
			string checkSource = Json.Serialize(data);
			Debug.Log("CHECK_JSON : " + checkSource);

			string checkMd5 = ComputeHMACMD5(checkSource);
			Debug.Log("_checkMD5 : " + checkMd5);
			Debug.Log("_md5 : " + _md5);
			// Ordinal string comparison; any mismatch, including case, counts as broken data.
			if( checkMd5 != _md5 )
				return TransferResultStatus.STATUS_BROKE_DATA;

			return Transfer(checkSource);
		}

		private TransferResultStatus Transfer(string _json)
		{
			// MiniJSON returns integers as long, which is why numeric fields below are cast
			// through long before int.
			Dictionary<string,object> meta = Json.Deserialize(_json) as Dictionary<string,object>;
			string version = (string)meta["version"];

			Dictionary<string,object> system = meta["system"] as Dictionary<string,object>;

			string platform = (string)system["platform"];
			if("google" == platform)
			{
				//アップデートが必要かどうか.
				string appVer = (string)system["appversion"];
				string[] tmpVer = appVer.Split(new char[]{'.'});
				int tmpCount = tmpVer.Length;
				string condAppVer = UtilityPlugin.GetApplicationVersionName();
				string[] condVer = condAppVer.Split(new char[]{'.'});
				int condCount = condVer.Length;
				
				// Compares version parts from the left, for as many parts as the saved version
				// has; e.g. saved "1.3.0" against app "1.2.5" ties on 1, then 3 > 2, so the save
				// is newer and needs an update; a larger app part breaks out as acceptable.
				for ( int i = tmpCount, n = 0 ; n < i ; ++n )
				{
					int dataVal = int.Parse( tmpVer[n] );
					int condVal = int.Parse( condVer[n] );
					if (  condVal > dataVal ) {
						break;
					}
					else if ( dataVal >  condVal ) {
						return TransferResultStatus.STATUS_NEED_UPDATE;
					}
				}
			}

			//ゲームの総プレイ数.アップデートにより数が変わることがあるので、ページ数をここで取得.
			int maxPage = (int)(long)system["maxpage"];
			//ページ数が変わっていたら
			if( maxPage  - GameData.ClearFlagCount > 0)
			{
				// Example: saved maxpage 12 with ClearFlagCount 10 extends storage by 2 pages
				// before any flags are written.
				int extensionPage = maxPage - GameData.ClearFlagCount;
				GameData.ExtensionSaveData(extensionPage);
			}

			SingletonScript<SoundManagerScript>.Instance.Mute = (long)system["mute"] == 1 ? true : false;
			GameData.IsReviewEnd = (int)(long)system["reviewed"];
			// Options and user info are persisted immediately, before stage flags are processed.
			GameData.SaveOptionData();

			Dictionary<string,object> userdata = meta["userdata"] as Dictionary<string,object>;
			GameData.UserID = (string)userdata["userid"];
			GameData.UnlockKey = (string)userdata["key"];
			GameData.SaveUserInfo();

			List<object> quest = meta["quest"] as List<object>;
			foreach(object stage in quest)
			{
				Dictionary<string,object> stageData = stage as Dictionary<string,object>;
				// Menu index, matched below against stage composition entries whose stageUID is
				// one higher.
				int flagID = (int)(long)stageData["index"];

				var condition = from _sd in GameData.Composition.stageList
								where _sd.stage.stageUID - 1 == flagID
								select _sd;

				jp.co.lanvivia.physics.data.StageComposition.Data targetData = null;
				if( condition.Count() > 0 )
					targetData = condition.First();

				List<object> gameStageData = stageData["stage"] as List<object>;
				foreach(object game in gameStageData)
				{
					Dictionary<string,object> gameData = game as Dictionary<string,object>;
					int sector = (int)(long)gameData["index"];

					// The -1 argument is passed for cleared questions, as the inline note says.
					if((long) gameData["clear"] == 1)
						GameData.FlagOn(flagID,sector,-1,true,false);//クリアしているので(-1)

					if((long)gameData["unlock"] == 0)//ロック解除
					{
						GameData.FlagOn(flagID,sector,-1,false,false);

						// For an unlocked menu whose unlock condition has a purchase item, that
						// page and every page in nextStages are marked force-locked.
						if(targetData != null && targetData.unlockCondition.purchaseItem != null)
						{
							GameData.ForceLockPage[flagID] = true;
							foreach(StageInformation info in targetData.unlockCondition.nextStages)
							{
								int next = info.stageUID - 1;
								GameData.ForceLockPage[next] = true;
							}
						}
					}
						
					if((long) gameData["count"] > 0)//プレイ数がゼロ以上
					{
						int key = flagID * GameData.QUESTION_NUM + sector;
						// Counts are buffered without flushing; SaveClearCntFlush at the end
						// writes them out.
						GameData.SaveClearCntNotFlush(key,(int)(long)gameData["count"]);
					}
				}
			}
			
			// Re-evaluates menu unlocks for every composition stage after all flags are restored.
			for ( int i = 0, menuMax = GameData.Composition.stageList.Count ; i < menuMax ; ++i )
				GameData.CheckMenuUnlock( i );

			// The tutorial is enabled when question 0 of menu 0 is not cleared.
			if ( GameData.CheckFlag( 0, 0, true, false ) == false ) {
				GameData.IsTutorial = true;
			} else {
				GameData.IsTutorial = false;
			}

			// Persists force-lock flags, the main save and buffered clear counts, then reports
			// success.
			GameData.SaveForceLockFlag();
			GameData.Save();
			GameData.SaveClearCntFlush();
			
			return TransferResultStatus.STATUS_SUCCESS;
		}

		private string SaveJsonMigration(string _from, string _to, string _json)
		{
			return string.Empty;
		}

		public void SaveDataMigration(string _from, string _to)
		{
		}
	}
