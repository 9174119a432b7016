/*
 * Holds the player's save state as one lazily loaded singleton, serialized with Json.NET into
 * PlayerPrefs under a versioned key. Purchase counts live under a separate key and are reloaded
 * over the main copy each time the singleton is built. Most mutators write the state back at once;
 * a few queue the write through EventsManager or leave it to a later Save.
 */
using System;
using System.Collections.Generic;
using Google2u;
using Newtonsoft.Json;
using UnityEngine;

public class GameData
{
    /// <summary>
    /// Changing this key makes existing saves unreadable, so players start from fresh defaults.
    /// </summary>
    private static string s_version = "my.sticker.book_v_0.0.1";

    public bool SoundEnabled = true;
    public bool MusicEnabled = true;
    public bool AlertsEnabled = true;

    /// <summary>
    /// -1 means no free-packet timer; otherwise it holds the due time in seconds, counted from the
    /// epoch used in SetTimeForNextFreeStickers.
    /// </summary>
    public int NextTimeFreeStickers = -1;
    public string FaceBookID = string.Empty;

    private static GameData s_instance = null;

    public Dictionary<Google2u.Stickers.rowIds, StickerData> StickersAvailable;
	public Dictionary<Google2u.Stickers.rowIds, string> StickersGallery;
    public Dictionary<Products, ProductsData> BoughtProducts;          // список покупок

    public int CountFreePackets;
    public int CountCommonPackets;
    public int CountUncommonPackets;
    public int CountRarePackets;
    public bool IsGetFirstFreePacks;
    public bool IsNeedShowRate = true;
    public bool IsRecivePacketForFaceBook;
    public int CountOpenPacket;
    public DateTime DateSales = DateTime.Now.Date;
    public int CountSales;
    public bool IsGiveStickersForGlueAll;

    public bool IsAdsShowFirst;

	public bool AdsActive = true;
    /// <summary>
    /// Field initializers also run when Json.NET builds the object, so GameSettings.Instance must
    /// exist before the first GameData.Instance access; a saved value then overwrites this one.
    /// </summary>
    public int CountShowAdsVideo = GameSettings.Instance.CountAdsVideo;

    public static GameData Instance
    {
        get
        {
            return getInstance();
        }
    }

    static string BOUGHT_PACKETS = "BOUGHT_PACKETS";
    public string ParseStickersId;

    private static GameData getInstance()
    {
        // Set whenever defaults had to be created, so the state is written back before returning.
        bool isSave = false;
        if (s_instance == null)
        {
            string json = PlayerPrefs.GetString(s_version, null);
            GameData data = null;

            if (json != null && json.Length > 0)
            {
                data = JsonConvert.DeserializeObject<GameData>(json);

                // JSON that parses to null is discarded, and the code below falls through to fresh
                // defaults.
                if (data == null)
                {
                    PlayerPrefs.DeleteKey(s_version);
                    PlayerPrefs.Save();
                }
                else
                {
                    s_instance = data;
                }
            }

            if (data == null)
            {
                data = new GameData();
                data.StickersAvailable = new Dictionary<Google2u.Stickers.rowIds, StickerData>();
				data.StickersGallery = new Dictionary<Google2u.Stickers.rowIds, string>();
				s_instance = data;
                isSave = true;
            }

            // Purchases are always taken from their own key, replacing any copy that came with the
            // main JSON.
            s_instance.BoughtProducts = new Dictionary<Products, ProductsData>();

            if(s_instance!=null)
            {
                string boughtJson = PlayerPrefs.GetString(BOUGHT_PACKETS, null);
                if (boughtJson != null && boughtJson.Length > 0)
                {
                    s_instance.BoughtProducts = JsonConvert.DeserializeObject<Dictionary<Products, ProductsData>>(boughtJson);
                    if (s_instance.BoughtProducts.Count > 0)
                    {
                        int small = 0;
                        int medium = 0;
                        int big = 0;
                        if (s_instance.BoughtProducts.ContainsKey(Products.id_small_set))
                        {
                            small = s_instance.BoughtProducts[Products.id_small_set].count;
                        }
                        if (s_instance.BoughtProducts.ContainsKey(Products.id_middle_pack))
                        {
                            medium = s_instance.BoughtProducts[Products.id_middle_pack].count;
                        }
                        if (s_instance.BoughtProducts.ContainsKey(Products.id_big_pack))
                        {
                            big = s_instance.BoughtProducts[Products.id_big_pack].count;
                        }
                        Debug.Log("### Bought small package: " + small);
                        Debug.Log("### Bought medium package: " + medium);
                        Debug.Log("### Bought big package: " + big);
                    }
                }
            }
        }

        // Runs on every access and also covers a loaded save that lacked the sticker map; the
        // gallery is reset together with it.
        if (s_instance.StickersAvailable == null)
        {
            s_instance.StickersAvailable = new Dictionary<Google2u.Stickers.rowIds, StickerData>();
			s_instance.StickersGallery = new Dictionary<Google2u.Stickers.rowIds, string>();
            isSave = true;
        }

        if (isSave)
        {
            s_instance.Save();
        }

		return s_instance;
	}

    public void Save()
    {
        string json = JsonConvert.SerializeObject(this);
        PlayerPrefs.SetString(s_version, json);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Only the main key is deleted, so bought products survive; the next Instance access builds
	/// fresh defaults and saves them.
	/// </summary>
	public void ResetPrefs()
	{
		PlayerPrefs.DeleteKey(s_version);
		PlayerPrefs.Save();
		s_instance = null;
	}

    /// <summary>
    /// Creates the entry at zero if needed, increments it, and queues the write to the purchases
    /// key instead of saving now.
    /// </summary>
    public void AddBoughtPackage(Products product)
    {
        if (!BoughtProducts.ContainsKey(product))
        {
            BoughtProducts.Add(product, new ProductsData(product.ToString()));
        }
        BoughtProducts[product].count++;
        EventsManager.instance.QueueEvent(SaveBoughtPackets);
    }

    public void SaveBoughtPackets()
    {
        string json = JsonConvert.SerializeObject(BoughtProducts);
        PlayerPrefs.SetString(BOUGHT_PACKETS, json);
        PlayerPrefs.Save();
    }

    public void AddSticker(Google2u.Stickers.rowIds id, int count)
    {
        if (!StickersAvailable.ContainsKey(id))
        {
            StickersAvailable.Add(id, new StickerData(id.ToString()));
        }
        StickersAvailable[id].Count += count;
        Save();
    }

    /// <summary>
    /// Returns how many were actually removed. With Count 5, removing 2 leaves 3 and returns 2.
    /// With Count 3, removing 5 (or 3) returns 3, zeroes the count and drops the entry if IsStick
    /// is true.
    /// </summary>
    public int RemoveSticker(Google2u.Stickers.rowIds id, int count)
    {
        if (!StickersAvailable.ContainsKey(id))
        {
            return 0;
        }

        int removed = 0;
        if (StickersAvailable[id].Count > count)
        {
            removed = count;
            StickersAvailable[id].Count -= count;
        }
        else
        {
            removed = StickersAvailable[id].Count;
            StickersAvailable[id].Count = 0;
            if (StickersAvailable[id].IsStick)
            {
                StickersAvailable.Remove(id);
            }
        }

        Save();

        return removed;
    }

    public void SetTimeForNextFreeStickers()
    {
        // Due time is whole seconds since a fixed epoch: current game time plus the configured
        // delay.
        NextTimeFreeStickers = (int)((GameManager.Instance.currentTime - new DateTime(2000, 1, 1)).TotalSeconds + GameSettings.Instance.SecondsNextFreePacket);
        Save();
        SoundManager.Instance.PlayTimerAppear();
    }

    /// <summary>
    /// Neither this nor ResetCountShowAdsVideo saves; the value persists only when a later Save
    /// runs.
    /// </summary>
    public void DecreseCountAdsVideo()
    {
        CountShowAdsVideo--;
    }

    /// <summary>
    /// Holds the resetCounter argument of the latest NewPacket call and decides whether opening a
    /// free packet touches the timer.
    /// </summary>
    private bool resetCounter;

    public void OpenPakcet(Google2u.TypeStickers.rowIds typePacket)
    {
        switch (typePacket)
        {
            case Google2u.TypeStickers.rowIds.Id_Free:
                CountFreePackets--;
                // With the flag set, opening the last free packet starts the wait for the next
                // one, while opening one that leaves others clears the timer.
                if (resetCounter)
                {
                    if (CountFreePackets == 0)
                    {
                        SetTimeForNextFreeStickers();
                    }
                    else
                    {
                        NextTimeFreeStickers = -1;
                    }
                }
                break;
            case Google2u.TypeStickers.rowIds.Id_Common:
                CountCommonPackets--;
                break;
            case Google2u.TypeStickers.rowIds.Id_Uncommon:
                CountUncommonPackets--;
                break;
            case Google2u.TypeStickers.rowIds.Id_Rare:
                CountRarePackets--;
                break;
        }
        CountOpenPacket++;

        Save();
    }

    /// <summary>
    /// For free packets with resetCounter the timer starts right away; the save is queued rather
    /// than done now.
    /// </summary>
    public void NewPacket(Google2u.TypeStickers.rowIds typePacket, int count = 1, bool resetCounter = false)
    {
        this.resetCounter = resetCounter;
        switch (typePacket)
        {
            case Google2u.TypeStickers.rowIds.Id_Free:
                CountFreePackets += count;
                if (resetCounter)
                {
                    SetTimeForNextFreeStickers();
                }
                break;
            case Google2u.TypeStickers.rowIds.Id_Common:
                CountCommonPackets += count;
                break;
            case Google2u.TypeStickers.rowIds.Id_Uncommon:
                CountUncommonPackets += count;
                break;
            case Google2u.TypeStickers.rowIds.Id_Rare:
                CountRarePackets += count;
                break;
        }

        EventsManager.instance.QueueEvent(Save);
    }

    public void AddPacketForLoginFacebook()
    {
        // The rare packet for a Facebook login is granted only once, guarded by the flag.
        if (!IsRecivePacketForFaceBook)
        {
            IsRecivePacketForFaceBook = true;
            CountRarePackets++;
        }

        Save();
    }

    public void SetNewStickersAvailable(Dictionary<Google2u.Stickers.rowIds, StickerData> newStickersAvailable)
    {
        // Stores the caller's dictionary reference, so later changes to it change the saved state
        // too.
        StickersAvailable = newStickersAvailable;
        Save();
    }

    public void ResetCountShowAdsVideo()
    {
        CountShowAdsVideo = GameSettings.Instance.CountAdsVideo;
    }

    public bool IsShowRate()
    {
        // True at each whole multiple of the threshold: with a threshold of 5 it holds at 5, 10
        // and 15 opened packets while IsNeedShowRate stays set.
        return IsNeedShowRate && CountOpenPacket >= GameSettings.Instance.CountOpenPacketsForShowRate && CountOpenPacket % GameSettings.Instance.CountOpenPacketsForShowRate == 0;
    }

    /// <summary>
    /// Counts sales per calendar day and returns whether one more is allowed. With a daily limit of
    /// 3, four calls on one day return true, true, true, false; the first call on a later day
    /// resets the count to 1.
    /// </summary>
    public bool AddSellCount()
    {
        if (DateSales < DateTime.Now.Date)
        {
            DateSales = DateTime.Now.Date;
            CountSales = 1;
            Debug.Log(CountSales + " " + DateSales.ToString());
            return true;
        }
        else
        {
            if (CountSales < GameSettings.Instance.CountSalesInDay)
            {
                CountSales++;
                Debug.Log(CountSales + " " + DateSales.ToString());
                return true;
            }
        }
        Debug.Log(CountSales + " " + DateSales.ToString());
        return false;
    }

    public bool IsCanGetTwoPackets(int countStickersGlue)
    {
        // True only when every packet count is zero, the given count equals the number of sticker
        // entries, this reward was not given yet and the first free packs were received.
        return CountFreePackets == 0 && CountCommonPackets == 0 &&
            CountUncommonPackets == 0 && CountRarePackets == 0 &&
            countStickersGlue == StickersAvailable.Count && !IsGiveStickersForGlueAll && IsGetFirstFreePacks;
    }
}

public class ProductsData
{
    public string product;
    public int count;

    /// <summary>
    /// Json.NET uses this parameterless constructor when reading the purchases key.
    /// </summary>
    public ProductsData() { }

    public ProductsData(string product)
    {
        this.product = product;
    }

    public ProductsData(string product, int count)
    {
        this.product = product;
        this.count = count;
    }
}

public class StickerData
{
    public string StickerId;
    /// <summary>
    /// Both flags default to true for stickers made with the one-argument constructor; IsStick
    /// decides whether RemoveSticker drops an emptied entry.
    /// </summary>
    public bool IsNew = true;
    public bool IsStick = true;
    public int Count;

    public StickerData()
    {
    }

    public StickerData(string stickerId)
    {
        StickerId = stickerId;
    }

    public StickerData(string stickerId, int count, bool isNew, bool isStick)
    {
        StickerId = stickerId;
        IsNew = isNew;
        IsStick = isStick;
        Count = count;
    }
}

public class MoreGameInfo
{
    public string GameName;
    public string LinkPicture;
    public string LinkInstall;
    public Sprite SpritePicture;

    public MoreGameInfo() { }
    public MoreGameInfo(string gameName, string linkPicture, string linkInstall)
    {
        GameName = gameName;
        LinkPicture = linkPicture;
        LinkInstall = linkInstall;
        SpritePicture = null;
    }
}
