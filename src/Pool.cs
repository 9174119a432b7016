/*
 * Keeps reusable UI objects in one pool that survives scene loads. Each Get method pops the last
 * stored instance, instantiating a fresh copy of the prefab when the list is empty. Each
 * ReturnToPool pushes the object back, deactivates it and by default reparents it under the pool.
 * Rare stickers get a separate list per sticker id, built from the prefabs assigned in the
 * inspector, and returning a StickerController also returns any rare sticker attached to it.
 */
using System.Collections.Generic;
using UnityEngine;
using Google2u;

public class Pool : MonoBehaviour
{
    static Pool _instance;

    public StickerContainer PrefabStickerContainer;
    public StickerController PrefabStickerController;
    public FriendButton PrefabFriendButton;
    public MoreGame PrefabMoreGame;
    public RareSticker[] PrefabsRareStickers;

    List<StickerContainer> poolStickerContainer;
    List<StickerController> poolStickerController;
    List<FriendButton> poolFriendButton;
    List<MoreGame> poolMoreGame;
    Dictionary<Google2u.Stickers.rowIds, RareSticker> poolRarePrefabs;
    Dictionary<Google2u.Stickers.rowIds, List<RareSticker>> poolRareSticker;

    private void Awake()
    {
        // Only the first Pool sets up its lists and becomes Instance; a later one skips all setup.
        if (!_instance)
        {
            _instance = this;
            DontDestroyOnLoad(this);

            poolStickerContainer = new List<StickerContainer>();
            poolStickerController = new List<StickerController>();
            poolFriendButton = new List<FriendButton>();
            poolMoreGame = new List<MoreGame>();

            poolRarePrefabs = new Dictionary<Google2u.Stickers.rowIds, RareSticker>();
            poolRareSticker = new Dictionary<Google2u.Stickers.rowIds, List<RareSticker>>();

            foreach (var item in PrefabsRareStickers)
            {
                // Each prefab's StickerID must be unique, or Add throws and the remaining prefabs
                // are not registered.
                poolRarePrefabs.Add(item.StickerID, item);
                poolRareSticker.Add(item.StickerID, new List<RareSticker>());
            }
        }

    }

    public static Pool Instance
    {
        get
        {
            return _instance;
        }
    }

    public RareSticker GetRareSticker(Google2u.Stickers.rowIds stickerId)
    {
        // Ids without a registered prefab return null instead of an object.
        if (!poolRareSticker.ContainsKey(stickerId))
        {
            return null;
        }

        if (poolRareSticker[stickerId].Count == 0)
        {
            // Objects are handed out without being activated; pooled ones are inactive because
            // ReturnToPool deactivated them.
            poolRareSticker[stickerId].Add(Instantiate(poolRarePrefabs[stickerId]));
        }
        // Taking from the end of the list keeps removal cheap, with no shifting of the other
        // items.
        var count = poolRareSticker[stickerId].Count - 1;
        RareSticker rs = poolRareSticker[stickerId][count];
        poolRareSticker[stickerId].RemoveAt(count);

        return rs;
    }

    public void ReturnToPool(RareSticker rs, bool isChangeParent = true)
    {
        // Returning an object already in the pool is ignored, so it is never handed out twice; the
        // rare sticker's id must be registered or the lookup throws.
        if (poolRareSticker[rs.StickerID].Contains(rs))
        {
            return;
        }
        poolRareSticker[rs.StickerID].Add(rs);
        rs.gameObject.SetActive(false);
        if (isChangeParent)
        {
            // The false argument keeps the local position, rotation and scale instead of
            // preserving world placement.
            rs.transform.SetParent(this.transform, false);
        }
    }

    public StickerContainer GetStickerContainer()
    {
        if (poolStickerContainer.Count == 0)
        {
            poolStickerContainer.Add(Instantiate(PrefabStickerContainer));
        }
        var count = poolStickerContainer.Count - 1;
        StickerContainer sc = poolStickerContainer[count];
        poolStickerContainer.RemoveAt(count);

        return sc;
    }

    public StickerController GetStickerController()
    {
        if (poolStickerController.Count == 0)
        {
            poolStickerController.Add(Instantiate(PrefabStickerController));
        }
        var count = poolStickerController.Count - 1;
        StickerController sc = poolStickerController[count];
        poolStickerController.RemoveAt(count);

        return sc;
    }

    public FriendButton GetFriendButton()
    {
        if (poolFriendButton.Count == 0)
        {
            poolFriendButton.Add(Instantiate(PrefabFriendButton));
        }
        var count = poolFriendButton.Count - 1;
        FriendButton fb = poolFriendButton[count];
        poolFriendButton.RemoveAt(count);

        return fb;
    }

    public MoreGame GetMoreGame()
    {
        if (poolMoreGame.Count == 0)
        {
            poolMoreGame.Add(Instantiate(PrefabMoreGame));
        }

        var count = poolMoreGame.Count - 1;
        MoreGame mg = poolMoreGame[count];
        poolMoreGame.RemoveAt(count);

        return mg;
    }

    public void ReturnToPool(StickerContainer sc, bool isChangeParent = true)
    {
        if (poolStickerContainer.Contains(sc))
        {
            return;
        }

        poolStickerContainer.Add(sc);
        sc.gameObject.SetActive(false);
        if (isChangeParent)
        {
            sc.transform.SetParent(this.transform, false);
        }
    }

    public void ReturnToPool(StickerController sc, bool isChangeParent = true)
    {
        if (poolStickerController.Contains(sc))
        {
            return;
        }
        poolStickerController.Add(sc);
        sc.gameObject.SetActive(false);
        // The attached rare sticker goes back to its own list under the pool and the link is
        // cleared, so a reused controller starts without one.
        if (sc.Rare != null)
        {
            ReturnToPool(sc.Rare, true);
            sc.Rare = null;
        }
        if (isChangeParent)
        {
            sc.transform.SetParent(this.transform, false);
        }
    }

    public void ReturnToPool(FriendButton fb, bool isChangeParent = true)
    {
        if (poolFriendButton.Contains(fb))
        {
            return;
        }

        poolFriendButton.Add(fb);
        fb.gameObject.SetActive(false);
        if (isChangeParent)
        {
            fb.transform.SetParent(this.transform, false);
        }
    }

    public void ReturnToPool(MoreGame mg, bool isChangeParent = true)
    {
        if (poolMoreGame.Contains(mg))
        {
            return;
        }

        poolMoreGame.Add(mg);
        mg.gameObject.SetActive(false);
        if (isChangeParent)
        {
            mg.transform.SetParent(this.transform, false);
        }
    }
}
