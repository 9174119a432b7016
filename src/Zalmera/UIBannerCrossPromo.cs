/*
 * Loads a cross-promo image for either the big menu banner or the small banner type. Show compares
 * the incoming item with data saved under uniqueID. New or changed data selects the server URL and
 * is saved; unchanged data selects the local file. Show then queues Request, whose coroutine
 * downloads the image, puts it in imgBanner, writes it to the local path as PNG and reveals the
 * child images.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIBannerCrossPromo : UIClickable
	{
		public Image imgBanner;
		public UILoading loader;
		public bool showLoader = true;
		
		private Color defaultColor;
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
		/// The getter reads only imgBanner, while the setter toggles every Image under this object,
		/// including inactive ones and this object's own.
		/// </summary>
		public bool Visibility
		{
			get
			{
				return imgBanner.enabled;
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
		public void Show(CrossPromoGameItem cm)
		{
			downloadURL = string.Empty;
			Active = true;
			
			if(DataRef.ExistSaveData(uniqueID))
			{	
				DataRef.LoadData(uniqueID);
				
				// A change in either timestamp or in the promoted game id makes the cached image
				// stale, so the server copy is fetched.
				if(DataRef.crossMarketingData.updatedAt != cm.crossMarketingData.updatedAt
						|| DataRef.crossMarketingData.gameID != cm.crossMarketingData.gameID
						|| DataRef.gamesIDData.updatedAt != cm.gamesIDData.updatedAt)
				{
					if (type == Type.BigBannerInMenu)
					{
						downloadURL = cm.crossMarketingData.serverBigBannerURL;
					}
					else if (type == Type.SmallBanner)
					{
						downloadURL = cm.crossMarketingData.serverSmallBannerURL;
					}
					
					DataRef.SetData(cm,uniqueID);
					DataRef.SaveData(uniqueID);
					
					localRequest = false;
				}
				else
				{
					//LOAD LOCAL STUFF
					if (type == Type.BigBannerInMenu && DataRef.crossMarketingData.localBigBannerURL.Length > 0)
					{
						downloadURL = "file://" + DataRef.crossMarketingData.localBigBannerURL;
					}
					else if (type == Type.SmallBanner && DataRef.crossMarketingData.localSmallBannerURL.Length > 0)
					{
						downloadURL = "file://" + DataRef.crossMarketingData.localSmallBannerURL;
					}
					
					// An empty stored local path leaves downloadURL empty here; YRequest may still
					// switch it to the server URL.
					localRequest = true;
					//LOAD LOCAL STUFF
				}
			}
			else
			{
				if (type == Type.BigBannerInMenu)
				{
					downloadURL = cm.crossMarketingData.serverBigBannerURL;

				}
				else if (type == Type.SmallBanner)
				{
					downloadURL = cm.crossMarketingData.serverSmallBannerURL;
				}
				
				DataRef.SetData(cm, uniqueID);
				DataRef.SaveData(uniqueID);
				
				localRequest = false;
			}
			
			EventsManager.instance.QueueEvent(Request);
		}
		
		public void Reset()
		{
			imgBanner.sprite = null;
			imgBanner.color = new Color(1f,1f,1f,0f);
			// Stopping by name works because Request starts the coroutine under the same string
			// name.
			StopCoroutine("YRequest");
			loader.Hide();

			if (requestedSprite != null)
			{
				Destroy(requestedSprite.texture);
				Destroy(requestedSprite);
			}
		}
		/// <summary>
		/// Restarting cancels any download still running, so only the latest Show result lands in
		/// imgBanner.
		/// </summary>
		private void Request()
		{
			StopCoroutine("YRequest");
			StartCoroutine("YRequest");
		}
		private bool localRequest = false;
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
			// The outer if has no braces and governs only the file check below it. The server URL
			// replaces the local one only when the cached file named after uniqueID is missing and
			// the device is online.
			if(localRequest)
			if(!File.Exists(Singleton<ParseManagerMT>.instance.GetLocalDataPath + "/mtg_" + uniqueID + ".png"))
			{
				if (type == Type.BigBannerInMenu && Singleton<ParseManagerMT>.instance.IsOnline)
				{
					downloadURL = DataRef.crossMarketingData.serverBigBannerURL;
				}
				else if (type == Type.SmallBanner && Singleton<ParseManagerMT>.instance.IsOnline)
				{
					downloadURL = DataRef.crossMarketingData.serverSmallBannerURL;
				}
			}

			if (downloadURL != null && downloadURL.Length > 0)
			{	
				WWW www = new WWW(downloadURL);
				yield return www;
				// On a failed download the current image stays, and only the loader is hidden.
				if (www.error == null)
				{
					// The previous sprite and its texture are destroyed so that repeated loads do
					// not pile up textures.
					if (requestedSprite != null)
					{
						Destroy(requestedSprite.texture);
						Destroy(requestedSprite);
					}
					requestedSprite = Sprite.Create (www.texture, new Rect (0.0f, 0.0f, www.texture.width, www.texture.height), new Vector2 (0.0f, 0.0f), 1f);
					requestedSprite.name = "" + DataRef.crossMarketingData.gameID + uniqueID;
					imgBanner.sprite = requestedSprite;
					imgBanner.color = new Color(1f,1f,1f,1f);
					
					if (type == Type.BigBannerInMenu)
					{
						// Saves the image to the stored local path so the next unchanged Show can
						// load it from file.
						System.IO.File.WriteAllBytes(DataRef.crossMarketingData.localBigBannerURL, imgBanner.sprite.texture.EncodeToPNG());
					}
					else if (type == Type.SmallBanner)
					{
						System.IO.File.WriteAllBytes(DataRef.crossMarketingData.localSmallBannerURL, imgBanner.sprite.texture.EncodeToPNG());
					}
					Visibility = true;
				}
				www.Dispose();
			}
			loader.Hide();
		}
	}
}
