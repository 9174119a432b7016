using UnityEngine;

/// <summary>
/// Project-wide settings asset with sharing texts, store and policy links, and timing and count
/// values.
/// </summary>
public class GameSettings : ScriptableObject 
{
	static GameSettings _settings = null;

	public static GameSettings Instance
	{
		get
		{
			// Loads the asset from Resources only on first access and caches it. If the asset is
			// missing, the result stays null and the load is tried again on each access.
			if (_settings == null)
				_settings = Resources.Load<GameSettings>("GameSettings");
			return _settings;
		}
	}

	public string FacebookLink = "http://selterio.com/#games";
	
	public string ShareLinkName = "My Town Sticker Book";
	public string ShareLinkCaption = "selterio.com";
	/// <summary>
	/// The {0} placeholder suits string.Format, which puts in the sticker to name.
	/// </summary>
	public string ShareLinkDescription = "I'm having some trouble to find sticker {0}, could you help me out?";
	public string SharePicture = "http://selterio.com/cms/wp-content/uploads/2014/11/Logo_350.png";
	public string ShareLink = "http://selterio.com/#games";

	public string AppLink = "https://fb.me/YOUR_APP_LINK_ID";

	public string PrivacyPolicyLink = "http://selterio.com";

	public string TermsOfServiceLink = "http://selterio.com";

	public string RateUrlGoogle = "http://selterio.com/#games";

	public string RateUrlAppStore = "http://selterio.com/#games";

	/// <summary>
	/// Counts in seconds.
	/// </summary>
	public int SecondsNextFreePacket = 60;

	public int CountAdsVideo = 2;

	public int CountOpenPacketsForShowRate = 5;

	public int CountSalesInDay = 4;

	public int SecondsNextInterstitial = 45;
}
