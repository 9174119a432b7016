/*
 * Shows a friend's sticker collection in a panel that slides in from the left and back out.
 * OnEnable returns the old pooled containers and starts ShowStickers, which waits until
 * GetFriendStickers has built the sorted containers and set isStickerLoad, then flies them in. The
 * toggle switches between all stickers and only those the player lacks through
 * ShowStickersWithSclae. While that runs, coroutineWork blocks further toggle clicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using System;

public class FriendsStickers : MonoBehaviour
{
    [SerializeField] private Image Avatar;
    [SerializeField] private Text Name;
    [SerializeField] private Image Progress;
    [SerializeField] private Transform Content;
    [SerializeField] private Toggle toggle;
    [SerializeField] private Color OnColor;
    [SerializeField] private Color OffColor;
    [SerializeField] private GameObject Crown;

    /// <summary>
    /// Containers built by GetFriendStickers, kept sorted by sticker number. Each holds its sticker
    /// in Sticker, and both go back to the pool on enable and on disable.
    /// </summary>
    private List<StickerContainer> StickersContainers = new List<StickerContainer>();
    /// <summary>
    /// Slide distance: the panel starts this far to the left of its resting position.
    /// </summary>
    private const float WIDTH = 1536f;

    private float timeAnimation = 0.3f;
    private MoveObject mObject;
    private Vector3 endPos;
    private Vector3 startPos;
    private string idFb;

    private bool isStickerLoad = false;
    private bool isWaitStickerAlready = false;
    private Coroutine coroutineWork;

    private void OnEnable()
    {
        isStickerLoad = false;
        // Positions are captured only on the first enable, so the resting spot is wherever the
        // panel sat at that moment.
        if (mObject == null)
        {
            mObject = GetComponent<MoveObject>();
            startPos = endPos = transform.position;
            startPos.x -= WIDTH;
        }

        mObject.InitMove(startPos, endPos, timeAnimation, 0, 0, false, 0, 0);

        foreach (var stick in StickersContainers)
        {
            Pool.Instance.ReturnToPool(stick.Sticker, true);
            Pool.Instance.ReturnToPool(stick, true);
        }

        StickersContainers.Clear();

        // Starts after 0.5 seconds and then waits for isStickerLoad, which only GetFriendStickers
        // sets. The same 0.5 becomes the first sticker's move delay.
        StartCoroutine(ShowStickers(0.5f));

        // The toggle always reopens in the off state, which shows every sticker, using the off
        // colour.
        toggle.isOn = false;
        var toggleColorsCur = toggle.colors;
        Color curColor = OffColor;
        toggleColorsCur.highlightedColor = curColor;
        toggleColorsCur.normalColor = curColor;
        toggle.colors = toggleColorsCur;
    }

    /// <summary>
    /// Waits for the slide-out to finish before deactivating, which in turn runs OnDisable.
    /// </summary>
    private IEnumerator CoroutineDisablePopup()
    {
        yield return new WaitForSeconds(timeAnimation);
        gameObject.SetActive(false);
    }

    public void Init(Sprite avatar, string firstName, float progress, string id)
    {
        Avatar.sprite = avatar;
        Name.text = firstName;
        Progress.fillAmount = progress;
        idFb = id;

        Crown.SetActive(progress == 1);
    }

    public void DisablePopup()
    {
        mObject.InitMove(endPos, startPos, timeAnimation, 0, 0, false, 0, 0);
        StartCoroutine(CoroutineDisablePopup());
    }

    private void AnimateStickers(float offsetStart = 0, int typeFilter = 0)
    {
        // i counts only the visible stickers, so the stagger follows the filtered order.
        int i = 0;

        Content.localPosition = Vector3.zero;

        foreach (var stick in StickersContainers)
        {
            // Filter 0 shows every sticker and filter 1 shows only those marked IsAsk. Any other
            // value hides them all.
            if (typeFilter == 0 || (typeFilter == 1 && stick.IsAsk))
            {
                stick.gameObject.SetActive(true);

                // The first COUNT_STICKERS_FOR_OFFSET_ANIMATION visible stickers get delays that
                // grow by OffsetTimeInitMoveStikers; for example, a start of 0.5 and a step of 0.1
                // give 0.5, 0.6 and 0.7. All the rest use InitFailMove with the delay reached
                // after the last staggered sticker, 0.8 in that example.
                if (++i <= GameManager.COUNT_STICKERS_FOR_OFFSET_ANIMATION)
                {
                    stick.AllContent.localScale = Vector3.zero;
                    stick.InitMove(GameManager.Instance.PointForStartStickers.position, GameManager.Instance.TimeInitMoveStikers, offsetStart);
                    offsetStart += GameManager.Instance.OffsetTimeInitMoveStikers;
                }
                else
                {
                    stick.AllContent.localScale = Vector3.zero;
                    stick.InitFailMove(GameManager.Instance.PointForStartStickers.position, GameManager.Instance.TimeInitMoveStikers, offsetStart);
                }
            }
            else
            {
                stick.gameObject.SetActive(false);
            }
        }
    }

    private void GetFriendStickers(Dictionary<Stickers.rowIds, StickerData> stickers)
    {
        foreach (var spot in stickers)
        {
            // Entries with no copies are skipped.
            if (spot.Value.Count < 1) continue;
            var container = Pool.Instance.GetStickerContainer();
            StickersRow stickerData = Stickers.Instance.GetRow(spot.Key);
            container.Number = stickerData._Number;
            container.Count = spot.Value.Count;
            container.IsNew = false;
            container.IsStick = false;
            container.IsWait = false;
            container.IsSell = false;
            // IsAsk marks stickers missing from the player's StickersAvailable, which is what
            // filter 1 in AnimateStickers keeps.
            container.IsAsk = !GameData.Instance.StickersAvailable.ContainsKey(spot.Key);
            container.IsOpenPacket = false;
            container.gameObject.transform.localScale = Vector3.one;
            container.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            container.gameObject.SetActive(true);

            var sticker = Pool.Instance.GetStickerController();
            sticker.ParenContainer = container;
            sticker.ID = spot.Key;
            sticker.StickerImage.sprite = SpritePool.Instance.GetSprite(stickerData._Resource);
            sticker.IsTemplate = false;
            sticker.IsCanDrag = false;
            sticker.IsFluctuation = false;
            sticker.IsShadow = false;
            sticker.gameObject.transform.localScale = Vector3.one;
            sticker.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
            sticker.gameObject.SetActive(true);
            sticker.isFriend = true;

            if (stickerData._Type == GameManager.TYPE_RARE)
            {
                var rareSticker = Pool.Instance.GetRareSticker(spot.Key);

                // If the pool has no rare variant for this id, the sticker is treated as a plain
                // one.
                if (rareSticker != null)
                {
                    rareSticker.gameObject.SetActive(false);
                    sticker.Rare = rareSticker;
                    rareSticker.transform.localScale = rareSticker.ScaleForContainer;
                    sticker.IsRare = true;
                    sticker.EnableRareAnimation(false);
                }
                else
                {
                    sticker.IsRare = false;
                }
            }
            else
            {
                sticker.IsRare = false;
            }

            container.Sticker = sticker;

            GameManager.Instance.StrechFull(sticker.GetComponent<RectTransform>());

            StickersContainers.Add(container);
        }

        // Number is compared after conversion to an integer, so stickers order by value, for
        // example 9 before 10.
        StickersContainers.Sort(new Comparison<StickerContainer>((StickerContainer first, StickerContainer second) => {
            return Convert.ToInt32(first.Number).CompareTo(Convert.ToInt32(second.Number));
        }));

        foreach (var stick in StickersContainers)
        {
            // Hierarchy order must follow list order. A container already under Content is moved
            // to the end, so after the loop the siblings match the sorted list.
            if (stick.transform.parent != Content)
            {
                stick.transform.SetParent(Content, false);
            }
            else
            {
                stick.transform.SetAsLastSibling();
            }

            // Containers stay hidden at zero scale until their move animation runs.
            stick.AllContent.transform.localScale = Vector3.zero;
        }

        isStickerLoad = true;

        // The coroutine is started by name so that StopCoroutine by name can stop a previous run
        // first.
        StopCoroutine("WaitWaitStickers");
        StartCoroutine("WaitWaitStickers");
    }

    private IEnumerator WaitWaitStickers()
    {
        // Loops once per frame until SetWaitStickersAlready sets the flag.
        isWaitStickerAlready = false;
        while (isWaitStickerAlready == false)
        {
            yield return null;
        }
    }

    private void SetWaitStickersAlready()
    {
        isWaitStickerAlready = true;
    }

    private IEnumerator ShowStickers(float wait = 0, int type = 0)
    {
        // The wait value is also passed to AnimateStickers as the starting move delay.
        if (wait > 0) yield return new WaitForSeconds(wait);
        while (isStickerLoad == false) yield return null;
        AnimateStickers(wait, type);
    }

    private IEnumerator ShowStickersWithSclae(float wait = 0, int type = 0)
    {
        foreach (var stick in StickersContainers)
        {
            // Only stickers visible under the current filter are shrunk before the new filter is
            // applied.
            if (stick.gameObject.activeInHierarchy)
            {
                stick.InitScale(1, 0, 0.2f, 0);
            }
        }

        yield return new WaitForSeconds(0.3f);

        AnimateStickers(wait, type);

        // Keeps coroutineWork set for the move time plus one step per staggered sticker; for
        // example, 0.5 + 5 × 0.1 = 1 second. Toggle clicks stay blocked for that span.
        yield return new WaitForSeconds(GameManager.Instance.TimeInitMoveStikers + GameManager.COUNT_STICKERS_FOR_OFFSET_ANIMATION * GameManager.Instance.OffsetTimeInitMoveStikers);

        coroutineWork = null;
    }

    private void OnDisable()
    {
        // A filter animation cut off by closing the panel no longer blocks the toggle.
        coroutineWork = null;
        foreach (var stick in StickersContainers)
        {
            Pool.Instance.ReturnToPool(stick.Sticker, true);
            Pool.Instance.ReturnToPool(stick, true);
        }

        StickersContainers.Clear();
    }

    public void OnToggleClick()
    {
        // Clicks are ignored while a filter animation is running.
        if (coroutineWork != null) return;

        var toggleColorsCur = toggle.colors;
        // When the toggle is on it uses OnColor and filter 1 (lacking stickers only); when off it
        // uses OffColor and shows all stickers.
        Color curColor = toggle.isOn ? OnColor : OffColor;
        toggleColorsCur.highlightedColor = curColor;
        toggleColorsCur.normalColor = curColor;
        toggle.colors = toggleColorsCur;

        coroutineWork = StartCoroutine(ShowStickersWithSclae(0.5f, toggle.isOn ? 1 : 0));
    }
}
