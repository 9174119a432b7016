/*
 * Shows one cross-promoted game as an icon and launches or promotes it on click. Show compares the
 * item with data saved under uniqueID to choose between the server URL and the cached local file.
 * It then queues a coroutine that downloads the image, puts it in imgIcon and writes it back as
 * PNG. A click launches the game if its package is installed. Otherwise, offline shows a
 * connection error; online stores this icon as the canvas's SelectedItem and opens the
 * parental-control screen, whose correct answer later calls OpenStoreLink.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Zalmera;
using UnityEngine.SceneManagement;

namespace Zalmera
{
public class UIIconCrossPromo : UIClickable
{
	public Image imgIcon;
	public UILoading loader;
	public Sprite defaultImg;
	public bool showLoader = true;
	
	private bool mIsAppLeft = false;
	private string devicePackageId;
	private Sprite requestedSprite;
	private CrossPromoGameItem _dataRef;
	private CrossPromoGameItem DataRef
	{
		get
		{
			if (_dataRef == null)
			{
				_dataRef = new CrossPromoGameItem();
			}
			return _dataRef;
		}
	}
	
	/// <summary>
	/// Set back to true by UIScreenCrossPromoBottomContent.Reset.
	/// </summary>
	private bool _canBeUsed = false;
	public bool CanBeUsed
	{
		get
		{
			return _canBeUsed;
		}
		set
		{
			_canBeUsed = value;
		}
	}
	/// <summary>
	/// The getter reflects imgIcon only; the setter toggles every child Image, including inactive
	/// ones.
	/// </summary>
	public bool Visibility
	{
		get
		{
			return imgIcon.enabled;
		}
		set
		{
			Image[] children = GetComponentsInChildren<Image>(true);
			foreach (Image item in children)
			{
				item.enabled = value;
			}
		}
	}

	private string downloadURL;

	public void Show(CrossPromoGameItem cm = null)
	{
		downloadURL = string.Empty;
		Active = true;
		//CHECK LOCAL DATA
		if(DataRef.ExistSaveData(uniqueID))
		{
			DataRef.LoadData(uniqueID);
			
			//new data we need to redownload it
			if(DataRef.crossMarketingData.updatedAt != cm.crossMarketingData.updatedAt
					|| DataRef.gamesIDData.updatedAt != cm.gamesIDData.updatedAt
					|| DataRef.crossMarketingData.gameID != cm.crossMarketingData.gameID )
			{
				localRequest = false;
				
				downloadURL = cm.crossMarketingData.serverIconURL;
				
				DataRef.SetData(cm,uniqueID);
				DataRef.SaveData(uniqueID);
			}
			else
			{
				//LOAD LOCAL STUFF
				localRequest = true;
				// The local path is used without checking it here; YRequest replaces it with the
				// server URL when the cached file is missing and the device is online.
				downloadURL = "file://" + DataRef.crossMarketingData.localIconURL;
				//LOAD LOCAL STUFF
			}
		}
		else
		{
			localRequest = false;
			downloadURL = cm.crossMarketingData.serverIconURL;
			
			DataRef.SetData(cm, uniqueID);
			DataRef.SaveData(uniqueID);
		}
		EventsManager.instance.QueueEvent(Request);
	}
	public void Reset()
	{
		// Swapping in defaultImg first keeps imgIcon off the sprite destroyed below.
		imgIcon.sprite = defaultImg;
		StopCoroutine("YRequest");
		loader.Hide();
		if (requestedSprite != null)
		{
			Destroy(requestedSprite.texture);
			Destroy(requestedSprite);
		}
	}
	public void HandleClick()
	{
		OpenOnAndroid();
	}

	/// <summary>
	/// An empty storeURL falls back to the native store by appID. An AppsFlyer link gets the
	/// Android app id as pid and c=icon appended. Any other URL opens unchanged.
	/// </summary>
	public void OpenStoreLink()
	{
		print("storeURL: " + DataRef.gamesIDData.storeURL);
		string storeURL = DataRef.gamesIDData.storeURL;

		if (string.IsNullOrEmpty(storeURL))
		{
			print("appID: " + DataRef.gamesIDData.appID);
			SingletonNativeAppStore<AppstoreHandler>.Instance.openAppInStore(DataRef.gamesIDData.appID);
			return;
		}
		
		if (storeURL.Contains("app.appsflyer"))
		{
			string afSub1 = "&af_sub1=";
			Application.OpenURL( storeURL + "?pid=" + Appsflyer.Instance.appIds.android + "&c=icon" + afSub1);

			return;
		}

		Application.OpenURL( storeURL );
	}

	private void Start()
	{
		OnClick += HandleClick;
	}
	/// <summary>
	/// Restarting by string name lets Reset and the next Request stop the previous download.
	/// </summary>
	private void Request()
	{
		StopCoroutine("YRequest");
		StartCoroutine("YRequest");
	}
	private bool localRequest = false ;
	private IEnumerator YRequest()
	{
		if (showLoader)
		{
			loader.Show();
		}
		else
		{
			loader.Hide();
		}
		// The outer if has no braces and governs only the file check below it.
		if(localRequest)
		if(!File.Exists(Singleton<ParseManagerMT>.instance.GetLocalDataPath + "/mtg_" + uniqueID + ".png") && Singleton<ParseManagerMT>.instance.IsOnline)
		{
			//down bad url, take the server one 
			downloadURL = DataRef.crossMarketingData.serverIconURL;
		}

		if (downloadURL != null && downloadURL.Length > 0)
		{
			WWW www = new WWW(downloadURL);
			yield return www;
			if (www.error == null)
			{
				// Frees the previous download's texture and sprite before replacing them.
				if (requestedSprite != null)
				{
					Destroy(requestedSprite.texture);
					Destroy(requestedSprite);
				}
				requestedSprite = Sprite.Create (www.texture, new Rect (0.0f, 0.0f, www.texture.width, www.texture.height), new Vector2 (0.0f, 0.0f), 1f);
				requestedSprite.name = "" + DataRef.crossMarketingData.gameID + uniqueID;
				imgIcon.sprite = requestedSprite;
				imgIcon.color = Color.white;
				//SAVE STUFF TO PHONE
				System.IO.File.WriteAllBytes(DataRef.crossMarketingData.localIconURL, imgIcon.sprite.texture.EncodeToPNG());
				//SAVE STUFF TO PHONE
				Visibility = true;
			}
			www.Dispose();
		}
		loader.Hide();
		Debug.Log("CP ICON " + gameObject.name + " " + downloadURL);
	}

	private void WasUpdated()
	{
	}
	/// <summary>
	/// Launching an installed game needs no network; only the store path checks reachability.
	/// </summary>
	public void OpenOnAndroid()
	{
		if(CheckPackageAppIsPresent(DataRef.gamesIDData.bundleID))
		{
			StartPackage();
		}
		else
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				UICanvasMainScene.Instance.ConnectionError();
			}
			else
			{
				UICanvasMainScene.Instance.SelectedItem = this;
				UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.ParentalControl);
			}
		}
	}
	/// <summary>
	/// Scans every installed package through the Android PackageManager and matches by substring,
	/// storing the first matching full name for StartPackage.
	/// </summary>
	private bool CheckPackageAppIsPresent(string package)
	{
		
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		
		AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
		int size = appList.Call<int>("size");
		for (int i = 0; i < size; i++)
		{
			AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
			string packageNew = appInfo.Get<string>("packageName");
			if(packageNew.Contains(package))
			{
				devicePackageId = packageNew;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Must follow a successful CheckPackageAppIsPresent, which sets devicePackageId to the package
	/// launched here.
	/// </summary>
	private void StartPackage()
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		
		
		AndroidJavaObject launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", devicePackageId);
		ca.Call("startActivity", launchIntent);
	}
}
}
