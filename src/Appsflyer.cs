/*
 * Bridges the AppsFlyer SDK to the game. Start registers the key and the Android app id, then asks
 * for conversion data. The SDK answers by calling one of the two public callbacks on this object
 * by name, and both callbacks end by passing the stored media source, which may be null, to
 * OnAppsflyerComplete.
 */
using System;
using UnityEngine;
using Google2u;

public class Appsflyer : MonoBehaviour
{
	public Action<string> OnAppsflyerComplete;

	public static Appsflyer Instance;

	public string AppsflyerKey;

	[Serializable]
	public struct AppID
	{
		public string iOS;
		public string android;
	}

	public AppID appIds;

	string _mediaSource;

	public string MediaSource
	{
		get
		{
			return _mediaSource;
		}
	}

	public void Start()
	{
		Debug.Log("### APPSFLYER: Start initialization...");
		AppsFlyer.setAppsFlyerKey(AppsflyerKey);
		AppsFlyer.init(appIds.android);
        AppsFlyer.setAppID(appIds.android);
        try
		{
			print("#### APPSFLYER: try");
			// The first argument must match the GameObject name set in Awake, and the other two
			// must match the callback method names, or the results never arrive.
			AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
			AppsFlyer.setCustomerUserID(DeviceUtils.GetDeviceUniqueID());
		}
		catch (Exception ev)
		{
			Debug.Log("#### APPSFLYER: catch - " + ev);
		}
	}

	public struct ConversionData
	{
		public string media_source;
	}

	public void didReceiveConversionData(string conversionData)
	{
		Debug.Log("### APPSFLYER: conversion data callback received...");
		try
		{
			var data = JsonUtility.FromJson<ConversionData>(conversionData);

			Debug.Log("### APPSFLYER: callback data - " + conversionData);
			Debug.Log("### APPSFLYER: media source - " + data.media_source);

			// An empty media_source keeps any value stored earlier.
			if (data.media_source.Length > 0)
			{
				_mediaSource = data.media_source;
			}
		}
		catch (Exception ev)
		{
			Debug.Log("### APPSFLYER - conversion data error: " + ev);
		}

		if (OnAppsflyerComplete != null)
		{
			OnAppsflyerComplete(_mediaSource);
		}
	}

	public void didReceiveConversionDataWithError(string conversionDataError)
	{
		Debug.Log("### APPSFLYER: conversion data callback error: " + conversionDataError);

		if (OnAppsflyerComplete != null)
		{
			OnAppsflyerComplete(_mediaSource);
		}
	}

	void Awake()
	{
		name = "AppsFlyerTrackerCallbacks";

		Instance = this;
	}
}
