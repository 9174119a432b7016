/*
 * Holds one cross-promoted game's record as two structs, one of icon and banner fields and one of
 * game and store fields, and moves it between memory and an XML file. Each field is stored in a
 * Save under the name of its enum member, so the key enums and the read and write code must stay
 * in step. SetData copies another item in and builds its local image paths from a uniqueID.
 * SaveData then writes "mtg_<uniqueID>.xml" under the persistent data path. LoadData reads that
 * same file back and needs it to exist, which ExistSaveData checks with the identical path.
 */
using System.IO;
using UnityEngine;

namespace Zalmera
{
	public class CrossPromoGameItem
	{
		/// <summary>
		/// Icon and banner fields. SetData copies the server values unchanged but builds the local
		/// values itself as file paths, so the local fields only hold those paths after SetData has
		/// run.
		/// </summary>
		public struct CrossMarketing
		{
			public int		gameID;
			public string	localIconURL;
			public string	serverIconURL;
			public string	dateUpdate;
			public string	bannerPriorityColumn;
			public string	serverBigBannerURL;
			public string	localBigBannerURL;
			public string	serverSmallBannerURL;
			public string	localSmallBannerURL;
			public string	updatedAt;
		}
			
		/// <summary>
		/// Each member's name, through ToString(), is the literal key string in the Save. Renaming
		/// a member changes the key, and files written before the rename will no longer match it.
		/// </summary>
		public enum CrossMarketingKeys {
			KEY_CM_GAME_ID,
			KEY_LOCAL_ICON_URL,
			KEY_SERVER_ICON_URL,
			KEY_CM_DATE_UPDATE,
			KEY_BANNER_PRIORITY_COLUMN,
			KEY_SERVER_BIG_BANNER_URL,
			KEY_LOCAL_BIG_BANNER_URL,
			KEY_SERVER_SMALL_BANNER_URL,
			KEY_LOCAL_SMALL_BANNER_URL,
			KEY_CM_UPDATED_AT,
		}

		/// <summary>
		/// Game and store fields. SaveData and LoadData write and read isInstalled, but the
		/// constructor and SetData do not, so after either of those it keeps its previous value
		/// (false for a new item).
		/// </summary>
		public struct GamesID
		{
			public int		gameID;
			public string	schemeURL;
			public string	appID;
			public int		typeUpdate;
			public float	versionUpdate;
			public string	storeURL;
			public string	bundleID;
			public string	interstitialList;
			public string 	updatedAt;

			public bool isInstalled;
		}
			
		/// <summary>
		/// Keyed the same way as CrossMarketingKeys. The CM and GID prefixes keep the game ID and
		/// updated-at keys of the two groups apart, because both groups are written into one Save
		/// object.
		/// </summary>
		public enum GamesIDKeys {
			KEY_GID_GAME_ID,
			KEY_URL_SCHEME,
			KEY_APP_ID,
			KEY_TYPE_UPDATE,
			KEY_VERSION_UPDATE,
			KEY_STORE_URL,
			KEY_BUNDLE_ID,
			KEY_INTERSTITIAL_LIST,
			KEY_GID_DATE_UPDATE,
			KEY_GID_UPDATED_AT,
			KEY_IS_INSTALLED,
		}

		/// <summary>
		/// Both structs are value types, so copying one into a local variable and editing it leaves
		/// the item unchanged; assign through these fields directly.
		/// </summary>
		public CrossMarketing	crossMarketingData;
		public GamesID			gamesIDData;

		/// <summary>
		/// When a Save is given, fills every field except isInstalled from it. When none is given
		/// (the default), all fields stay at their defaults: 0, false and null strings.
		/// </summary>
		public CrossPromoGameItem(Save saveObj = null)
		{
			if (saveObj != null) {
				// Uses the same getters and fallbacks as LoadData, so an item built from a Save
				// matches one loaded from a file in every field except isInstalled.
				crossMarketingData.gameID						= Utils.GetInt(saveObj, CrossMarketingKeys.KEY_CM_GAME_ID.ToString(), 0);
				crossMarketingData.localIconURL					= Utils.GetString(saveObj, CrossMarketingKeys.KEY_LOCAL_ICON_URL.ToString(), string.Empty);
				crossMarketingData.serverIconURL				= Utils.GetString(saveObj, CrossMarketingKeys.KEY_SERVER_ICON_URL.ToString(), string.Empty);
				crossMarketingData.dateUpdate					= Utils.GetString(saveObj, CrossMarketingKeys.KEY_CM_DATE_UPDATE.ToString(), string.Empty);
				crossMarketingData.bannerPriorityColumn			= Utils.GetString(saveObj, CrossMarketingKeys.KEY_BANNER_PRIORITY_COLUMN.ToString(), string.Empty);
				crossMarketingData.serverBigBannerURL			= Utils.GetString(saveObj, CrossMarketingKeys.KEY_SERVER_BIG_BANNER_URL.ToString(), string.Empty);
				crossMarketingData.localBigBannerURL			= Utils.GetString(saveObj, CrossMarketingKeys.KEY_LOCAL_BIG_BANNER_URL.ToString(), string.Empty);
				crossMarketingData.serverSmallBannerURL			= Utils.GetString(saveObj, CrossMarketingKeys.KEY_SERVER_SMALL_BANNER_URL.ToString(), string.Empty);
				crossMarketingData.localSmallBannerURL			= Utils.GetString(saveObj, CrossMarketingKeys.KEY_LOCAL_SMALL_BANNER_URL.ToString(), string.Empty);
				crossMarketingData.updatedAt					= Utils.GetString(saveObj, CrossMarketingKeys.KEY_CM_UPDATED_AT.ToString(), string.Empty);

				gamesIDData.gameID 								= Utils.GetInt(saveObj, GamesIDKeys.KEY_GID_GAME_ID.ToString(), 0);
				gamesIDData.schemeURL 							= Utils.GetString(saveObj, GamesIDKeys.KEY_URL_SCHEME.ToString(), string.Empty);
				gamesIDData.appID 								= Utils.GetString(saveObj, GamesIDKeys.KEY_APP_ID.ToString(), string.Empty);
				gamesIDData.typeUpdate 							= Utils.GetInt(saveObj, GamesIDKeys.KEY_TYPE_UPDATE.ToString(), 0);
				gamesIDData.versionUpdate 						= Utils.GetFloat(saveObj, GamesIDKeys.KEY_VERSION_UPDATE.ToString(), 0.0f);
				gamesIDData.storeURL 							= Utils.GetString(saveObj, GamesIDKeys.KEY_STORE_URL.ToString(), string.Empty);
				gamesIDData.bundleID 							= Utils.GetString(saveObj, GamesIDKeys.KEY_BUNDLE_ID.ToString(), string.Empty);
				gamesIDData.interstitialList 					= Utils.GetString(saveObj, GamesIDKeys.KEY_INTERSTITIAL_LIST.ToString(), string.Empty);
				gamesIDData.updatedAt 							= Utils.GetString(saveObj, GamesIDKeys.KEY_GID_UPDATED_AT.ToString(), string.Empty);
			}
		}

		/// <summary>
		/// Copies cm's fields except its local paths and isInstalled. All three local paths are set
		/// to one file, "&lt;persistentDataPath&gt;/mtg_&lt;uniqueID&gt;.png"; for example,
		/// uniqueID "7" gives ".../mtg_7.png" for the icon, the big banner and the small banner
		/// alike.
		/// </summary>
		public void SetData(CrossPromoGameItem cm, string uniqueID)
		{
			crossMarketingData.gameID = cm.crossMarketingData.gameID;
			crossMarketingData.serverIconURL = cm.crossMarketingData.serverIconURL;
			crossMarketingData.localIconURL = Application.persistentDataPath + "/mtg_" + uniqueID + ".png";
			crossMarketingData.dateUpdate = cm.crossMarketingData.dateUpdate;
			crossMarketingData.bannerPriorityColumn = cm.crossMarketingData.bannerPriorityColumn;
			crossMarketingData.serverBigBannerURL = cm.crossMarketingData.serverBigBannerURL;
			crossMarketingData.localBigBannerURL = Application.persistentDataPath + "/mtg_" + uniqueID + ".png";
			crossMarketingData.serverSmallBannerURL = cm.crossMarketingData.serverSmallBannerURL;
			crossMarketingData.localSmallBannerURL = Application.persistentDataPath + "/mtg_" + uniqueID + ".png";
			crossMarketingData.updatedAt = cm.crossMarketingData.updatedAt;

			gamesIDData.gameID = cm.gamesIDData.gameID;
			gamesIDData.schemeURL = cm.gamesIDData.schemeURL;
			gamesIDData.appID = cm.gamesIDData.appID;
			gamesIDData.typeUpdate = cm.gamesIDData.typeUpdate;
			gamesIDData.versionUpdate = cm.gamesIDData.versionUpdate;
			gamesIDData.storeURL = cm.gamesIDData.storeURL;
			gamesIDData.bundleID = cm.gamesIDData.bundleID;
			gamesIDData.interstitialList = cm.gamesIDData.interstitialList;
			gamesIDData.updatedAt = cm.gamesIDData.updatedAt;
		}

		/// <summary>
		/// Builds a fresh Save, which also carries the placeholder entries from its constructor,
		/// and sets every field in it including isInstalled. It then serializes the Save and
		/// overwrites "mtg_&lt;uniqueID&gt;.xml" in the persistent data path.
		/// </summary>
		public void SaveData(string uniqueID)
		{
			Save obj = new Save();
			Utils.Set(obj, CrossMarketingKeys.KEY_CM_GAME_ID.ToString(), crossMarketingData.gameID);
			Utils.Set(obj, CrossMarketingKeys.KEY_LOCAL_ICON_URL.ToString(), crossMarketingData.localIconURL);
			Utils.Set(obj, CrossMarketingKeys.KEY_SERVER_ICON_URL.ToString(), crossMarketingData.serverIconURL);
			// Calling ToString() requires dateUpdate to be non-null when SaveData runs, and the
			// same holds for gamesIDData.updatedAt below.
			Utils.Set(obj, CrossMarketingKeys.KEY_CM_DATE_UPDATE.ToString(), crossMarketingData.dateUpdate.ToString());
			Utils.Set(obj, CrossMarketingKeys.KEY_BANNER_PRIORITY_COLUMN.ToString(), crossMarketingData.bannerPriorityColumn);
			Utils.Set(obj, CrossMarketingKeys.KEY_SERVER_BIG_BANNER_URL.ToString(), crossMarketingData.serverBigBannerURL);
			Utils.Set(obj, CrossMarketingKeys.KEY_LOCAL_BIG_BANNER_URL.ToString(), crossMarketingData.localBigBannerURL);
			Utils.Set(obj, CrossMarketingKeys.KEY_SERVER_SMALL_BANNER_URL.ToString(), crossMarketingData.serverSmallBannerURL);
			Utils.Set(obj, CrossMarketingKeys.KEY_LOCAL_SMALL_BANNER_URL.ToString(), crossMarketingData.localSmallBannerURL);
			Utils.Set(obj, CrossMarketingKeys.KEY_CM_UPDATED_AT.ToString(), crossMarketingData.updatedAt);

			Utils.Set(obj, GamesIDKeys.KEY_GID_GAME_ID.ToString(), gamesIDData.gameID);
			Utils.Set(obj, GamesIDKeys.KEY_URL_SCHEME.ToString(), gamesIDData.schemeURL);
			Utils.Set(obj, GamesIDKeys.KEY_APP_ID.ToString(), gamesIDData.appID);
			Utils.Set(obj, GamesIDKeys.KEY_TYPE_UPDATE.ToString(), gamesIDData.typeUpdate);
			Utils.Set(obj, GamesIDKeys.KEY_VERSION_UPDATE.ToString(), gamesIDData.versionUpdate);
			Utils.Set(obj, GamesIDKeys.KEY_STORE_URL.ToString(), gamesIDData.storeURL);
			Utils.Set(obj, GamesIDKeys.KEY_BUNDLE_ID.ToString(), gamesIDData.bundleID);
			Utils.Set(obj, GamesIDKeys.KEY_INTERSTITIAL_LIST.ToString(), gamesIDData.interstitialList);
			Utils.Set(obj, GamesIDKeys.KEY_GID_UPDATED_AT.ToString(), gamesIDData.updatedAt.ToString());
			Utils.Set(obj, GamesIDKeys.KEY_IS_INSTALLED.ToString(), gamesIDData.isInstalled);
			
			// File.WriteAllText replaces any earlier file for this uniqueID as a whole, so nothing
			// from a previous save survives.
			string saveStr = Utils.Serialize(obj);
			File.WriteAllText(Application.persistentDataPath + "/mtg_" + uniqueID + ".xml", saveStr);
		}

		/// <summary>
		/// Reads and deserializes "mtg_&lt;uniqueID&gt;.xml" and replaces every field, isInstalled
		/// included. File.ReadAllText throws if the file is missing, so call ExistSaveData first.
		/// </summary>
		public void LoadData(string uniqueID)
		{
			Save obj = Utils.Deserialize<Save>(File.ReadAllText(Application.persistentDataPath + "/mtg_" + uniqueID + ".xml"));
			crossMarketingData.gameID 								= Utils.GetInt(obj, CrossMarketingKeys.KEY_CM_GAME_ID.ToString(), 0);
			crossMarketingData.localIconURL 						= Utils.GetString(obj, CrossMarketingKeys.KEY_LOCAL_ICON_URL.ToString(), string.Empty);
			crossMarketingData.serverIconURL 						= Utils.GetString(obj, CrossMarketingKeys.KEY_SERVER_ICON_URL.ToString(), string.Empty);
			crossMarketingData.dateUpdate 							= Utils.GetString(obj, CrossMarketingKeys.KEY_CM_DATE_UPDATE.ToString(), string.Empty);
			crossMarketingData.bannerPriorityColumn					= Utils.GetString(obj, CrossMarketingKeys.KEY_BANNER_PRIORITY_COLUMN.ToString(), string.Empty);
			crossMarketingData.serverBigBannerURL					= Utils.GetString(obj, CrossMarketingKeys.KEY_SERVER_BIG_BANNER_URL.ToString(), string.Empty);
			crossMarketingData.localBigBannerURL					= Utils.GetString(obj, CrossMarketingKeys.KEY_LOCAL_BIG_BANNER_URL.ToString(), string.Empty);
			crossMarketingData.serverSmallBannerURL					= Utils.GetString(obj, CrossMarketingKeys.KEY_SERVER_SMALL_BANNER_URL.ToString(), string.Empty);
			crossMarketingData.localSmallBannerURL					= Utils.GetString(obj, CrossMarketingKeys.KEY_LOCAL_SMALL_BANNER_URL.ToString(), string.Empty);
			crossMarketingData.updatedAt							= Utils.GetString(obj, CrossMarketingKeys.KEY_CM_UPDATED_AT.ToString(), string.Empty);

			gamesIDData.gameID 										= Utils.GetInt(obj, GamesIDKeys.KEY_GID_GAME_ID.ToString(), 0);
			gamesIDData.schemeURL 									= Utils.GetString(obj, GamesIDKeys.KEY_URL_SCHEME.ToString(), string.Empty);
			gamesIDData.appID 										= Utils.GetString(obj, GamesIDKeys.KEY_APP_ID.ToString(), string.Empty);
			gamesIDData.typeUpdate									= Utils.GetInt(obj, GamesIDKeys.KEY_TYPE_UPDATE.ToString(), 0);
			gamesIDData.versionUpdate								= Utils.GetFloat(obj, GamesIDKeys.KEY_VERSION_UPDATE.ToString(), 0.0f);
			gamesIDData.storeURL 									= Utils.GetString(obj, GamesIDKeys.KEY_STORE_URL.ToString(), string.Empty);
			gamesIDData.bundleID 									= Utils.GetString(obj, GamesIDKeys.KEY_BUNDLE_ID.ToString(), string.Empty);
			gamesIDData.interstitialList 							= Utils.GetString(obj, GamesIDKeys.KEY_INTERSTITIAL_LIST.ToString(), string.Empty);
			gamesIDData.updatedAt									= Utils.GetString(obj, GamesIDKeys.KEY_GID_UPDATED_AT.ToString(), string.Empty);
			// isInstalled is restored only here, from the value SaveData last wrote.
			gamesIDData.isInstalled									= Utils.GetBool(obj, GamesIDKeys.KEY_IS_INSTALLED.ToString(), false);
		}

		/// <summary>
		/// Checks the same path that SaveData writes and LoadData reads, so a change to the file
		/// name must be made in all three places.
		/// </summary>
		public bool ExistSaveData(string uniqueID)
		{
			return File.Exists(Application.persistentDataPath + "/mtg_" + uniqueID + ".xml");
		}
	}
}
