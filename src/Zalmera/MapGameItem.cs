/*
 * Holds one map entry for a game, made of strings, three visibility flags and two ints, and
 * persists it as "map_<uniqueID>.xml" in the persistent data path. Each field is keyed in a Save
 * by the name of a MapItemKeys member. The constructor and LoadData read every key, and SaveData
 * writes every key. SetData copies all fields from another item, while SaveData and LoadData each
 * log the uniqueID and updatedAt. The "map_" prefix keeps these files apart from the "mtg_" files
 * that CrossPromoGameItem writes for the same uniqueID.
 */
using System.IO;
using UnityEngine;

namespace Zalmera
{
	public class MapGameItem
	{
		/// <summary>
		/// A value type, so a copy held in a local variable does not write back into mapItemData.
		/// </summary>
		public struct MapItem
		{
			public string updatedAt;
			public int gameID;
			public string bundleID;
			public string iosAppID;
			public string iosUrlScheme;
			public bool show; 
			public bool showAndroid; 
			public bool showAmazonPaid; 
			public string imageUrl;
			public string position;
			public int waypoint;  
		}
			
		/// <summary>
		/// Member names are the literal Save keys, so renaming one stops it matching files that
		/// were already written.
		/// </summary>
		public enum MapItemKeys {
			KEY_MAP_UPDATED_AT,
			KEY_MAP_GAME_ID,
			KEY_MAP_BUNDLE_ID,
			KEY_MAP_IOS_APP_ID,
			KEY_MAP_IOS_URL_SCHEME,
			KEY_MAP_SHOW,
			KEY_MAP_SHOW_ANDROID,
			KEY_MAP_SHOW_AMAZON_PAID,
			KEY_MAP_IMAGE_URL,
			KEY_MAP_POSITION,
			KEY_MAP_WAYPOINT,
		}

		/// <summary>
		/// Edit through mapItemData.field directly, because it is a struct field.
		/// </summary>
		public MapItem mapItemData;

		/// <summary>
		/// Without a Save, the fields stay at their defaults (null strings, false, 0). With one,
		/// each field is read with the same fallbacks that LoadData uses.
		/// </summary>
		public MapGameItem(Save saveObj = null)
		{
			if (saveObj != null) {
				mapItemData.updatedAt 							= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_UPDATED_AT.ToString(), string.Empty);
				mapItemData.gameID 								= Utils.GetInt(saveObj, MapItemKeys.KEY_MAP_GAME_ID.ToString(), 0);
				mapItemData.bundleID 							= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_BUNDLE_ID.ToString(), string.Empty);
				mapItemData.iosAppID 							= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_IOS_APP_ID.ToString(), string.Empty);
				mapItemData.iosUrlScheme 						= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_IOS_URL_SCHEME.ToString(), string.Empty);
				mapItemData.show 								= Utils.GetBool(saveObj, MapItemKeys.KEY_MAP_SHOW.ToString(), false);
				mapItemData.showAndroid 						= Utils.GetBool(saveObj, MapItemKeys.KEY_MAP_SHOW_ANDROID.ToString(), false);
				mapItemData.showAmazonPaid						= Utils.GetBool(saveObj, MapItemKeys.KEY_MAP_SHOW_AMAZON_PAID.ToString(), false);
				mapItemData.imageUrl 							= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_IMAGE_URL.ToString(), string.Empty);
				mapItemData.position 							= Utils.GetString(saveObj, MapItemKeys.KEY_MAP_POSITION.ToString(), string.Empty);
				mapItemData.waypoint 							= Utils.GetInt(saveObj, MapItemKeys.KEY_MAP_WAYPOINT.ToString(), 0);
			}
		}

		/// <summary>
		/// Copies every field from mi into this item. Nothing is written to disk until SaveData is
		/// called.
		/// </summary>
		public void SetData(MapGameItem mi, string uniqueID)
		{
			mapItemData.updatedAt = mi.mapItemData.updatedAt;
			mapItemData.gameID = mi.mapItemData.gameID;
			mapItemData.bundleID = mi.mapItemData.bundleID;
			mapItemData.iosAppID = mi.mapItemData.iosAppID;
			mapItemData.iosUrlScheme = mi.mapItemData.iosUrlScheme;
			mapItemData.show = mi.mapItemData.show;
			mapItemData.showAndroid = mi.mapItemData.showAndroid;
			mapItemData.showAmazonPaid = mi.mapItemData.showAmazonPaid;
			mapItemData.imageUrl = mi.mapItemData.imageUrl;
			mapItemData.position = mi.mapItemData.position;
			mapItemData.waypoint = mi.mapItemData.waypoint;
		}

		/// <summary>
		/// Writes all fields into a fresh Save and replaces any existing
		/// "map_&lt;uniqueID&gt;.xml". The file is overwritten rather than merged, so it holds only
		/// this item's current values.
		/// </summary>
		public void SaveData(string uniqueID)
		{
			Save obj = new Save();
			Utils.Set(obj, MapItemKeys.KEY_MAP_UPDATED_AT.ToString(), mapItemData.updatedAt);
			Utils.Set(obj, MapItemKeys.KEY_MAP_GAME_ID.ToString(), mapItemData.gameID);
			Utils.Set(obj, MapItemKeys.KEY_MAP_BUNDLE_ID.ToString(), mapItemData.bundleID);
			Utils.Set(obj, MapItemKeys.KEY_MAP_IOS_APP_ID.ToString(), mapItemData.iosAppID);
			Utils.Set(obj, MapItemKeys.KEY_MAP_IOS_URL_SCHEME.ToString(), mapItemData.iosUrlScheme);
			Utils.Set(obj, MapItemKeys.KEY_MAP_SHOW.ToString(), mapItemData.show);
			Utils.Set(obj, MapItemKeys.KEY_MAP_SHOW_ANDROID.ToString(), mapItemData.showAndroid);
			Utils.Set(obj, MapItemKeys.KEY_MAP_SHOW_AMAZON_PAID.ToString(), mapItemData.showAmazonPaid);
			Utils.Set(obj, MapItemKeys.KEY_MAP_IMAGE_URL.ToString(), mapItemData.imageUrl);
			Utils.Set(obj, MapItemKeys.KEY_MAP_POSITION.ToString(), mapItemData.position);
			Utils.Set(obj, MapItemKeys.KEY_MAP_WAYPOINT.ToString(), mapItemData.waypoint);

			string saveStr = Utils.Serialize(obj);
			File.WriteAllText(Application.persistentDataPath + "/map_" + uniqueID + ".xml", saveStr);
			Debug.Log("SAVE: map_" + uniqueID + " : " + mapItemData.updatedAt);
		}

		/// <summary>
		/// File.ReadAllText throws if the file is missing, so callers check ExistSaveData first.
		/// After that, every field is replaced from the file.
		/// </summary>
		public void LoadData(string uniqueID)
		{
			Save obj = Utils.Deserialize<Save>(File.ReadAllText(Application.persistentDataPath + "/map_" + uniqueID + ".xml"));
			mapItemData.updatedAt							= Utils.GetString(obj, MapItemKeys.KEY_MAP_UPDATED_AT.ToString(), string.Empty);
			mapItemData.gameID 								= Utils.GetInt(obj, MapItemKeys.KEY_MAP_GAME_ID.ToString(), 0);
			mapItemData.bundleID 							= Utils.GetString(obj, MapItemKeys.KEY_MAP_BUNDLE_ID.ToString(), string.Empty);
			mapItemData.iosAppID 							= Utils.GetString(obj, MapItemKeys.KEY_MAP_IOS_APP_ID.ToString(), string.Empty);
			mapItemData.iosUrlScheme 						= Utils.GetString(obj, MapItemKeys.KEY_MAP_IOS_URL_SCHEME.ToString(), string.Empty);
			mapItemData.show 								= Utils.GetBool(obj, MapItemKeys.KEY_MAP_SHOW.ToString(), false);
			mapItemData.showAndroid 						= Utils.GetBool(obj, MapItemKeys.KEY_MAP_SHOW_ANDROID.ToString(), false);
			mapItemData.showAmazonPaid						= Utils.GetBool(obj, MapItemKeys.KEY_MAP_SHOW_AMAZON_PAID.ToString(), false);
			mapItemData.imageUrl 							= Utils.GetString(obj, MapItemKeys.KEY_MAP_IMAGE_URL.ToString(), string.Empty);
			mapItemData.position 							= Utils.GetString(obj, MapItemKeys.KEY_MAP_POSITION.ToString(), string.Empty);
			mapItemData.waypoint 							= Utils.GetInt(obj, MapItemKeys.KEY_MAP_WAYPOINT.ToString(), 0);
			Debug.Log("LOAD: map_" + uniqueID + " : " + mapItemData.updatedAt);
		}

		/// <summary>
		/// Uses the same path as SaveData and LoadData.
		/// </summary>
		public bool ExistSaveData(string uniqueID)
		{
			return File.Exists(Application.persistentDataPath + "/map_" + uniqueID + ".xml");
		}
	}
}
