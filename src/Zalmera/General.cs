using System;
using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Device data and the cross_marketing / games_id columns that belong to the selected store.
	/// </summary>
	public static class General
	{
		public enum Store
		{
			GooglePlay,
			AppStore,
			Amazon
		}

		public static Store SelectedStore;

		public static string GetUDID()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}

		public static string GetOS()
		{
			return Application.platform.ToString();
		}

		public static string GetOSVersion()
		{
			return SystemInfo.operatingSystem;
		}

		public static string GetPlatform()
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return "_ios";
				case Store.Amazon: return "_amazon";
				default: return "_android";
			}
		}

		public static string GetPriority()
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return "iOS_banner_priority";
				case Store.Amazon: return "amazon_banner_priority";
				default: return "android_banner_priority";
			}
		}

		public static string GetIconURL(cross_marketing cm)
		{
			return SelectedStore == Store.AppStore ? cm.image : cm.image_android;
		}

		public static string GetTopImageURL(cross_marketing cm)
		{
			return SelectedStore == Store.AppStore ? cm.top_image_ios : cm.top_image_android;
		}

		public static string GetBannerURL(cross_marketing cm)
		{
			return SelectedStore == Store.AppStore ? cm.url : cm.url_android;
		}

		public static DateTime GetDateUpdate(cross_marketing cm)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return cm.date_update_ios;
				case Store.Amazon: return cm.date_update_amazon;
				default: return cm.date_update_android;
			}
		}

		public static string GetAppID(games_id g)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return g.AppIDiOS;
				case Store.Amazon: return g.AppIDAmazon;
				default: return g.AppIDAndroid;
			}
		}

		public static int GetUpdateType(games_id g)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return g.update_type;
				case Store.Amazon: return g.update_type_amazon;
				default: return g.update_type_android;
			}
		}

		public static float GetVersionUpdate(games_id g)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return g.version_update;
				case Store.Amazon: return g.version_update_amazon;
				default: return g.version_update_android;
			}
		}

		public static string GetStoreUrl(games_id g)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return g.ios_url;
				case Store.Amazon: return g.amazon_url;
				default: return g.android_url;
			}
		}

		public static string GetBundle(games_id g)
		{
			switch (SelectedStore)
			{
				case Store.AppStore: return g.url_scheme;
				case Store.Amazon: return g.amazon_bundle;
				default: return g.game_bundle;
			}
		}
	}
}
