/*
 * Displays one sticker slot in the album grid. Each property setter stores a flag and calls
 * UpdateState, which picks the visible badge: New hides Ask, Wait, Sell and Stick, and Ask, Wait
 * and Sell exclude each other. The coroutines animate AllContent, either with a scale pulse up to
 * impulsScale and then to the final size, or with a move from a world point to the local origin.
 * isScale makes moves and later scales wait, and isMove drops a second move; OnDisable resets both
 * flags and returns the content to rest.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StickerContainer : MonoBehaviour
{
    [SerializeField]
    private Text NumberText;
    [SerializeField]
    private Text NumberText2;
    [SerializeField]
    private GameObject StickerInfo;
    [SerializeField]
    private Text CountText;
    [SerializeField]
    private Image NewImage;
    [SerializeField]
    private Image StickImage;
    [SerializeField]
    private Image AskImage;
    [SerializeField]
    private Image WaitImage;
    [SerializeField]
    private Image SellImage;
    [SerializeField]
    private Transform Content;
    public Transform AllContent;

    [SerializeField]
    private Interpolate.EaseType curveOfMove;
    [SerializeField]
    private Interpolate.EaseType curveOfScale;
    [SerializeField]
    private CanvasGroup GroupCanvas;

    private const string COUNT_STICKERS_TEMPLATE = "{0} sticker{1}";
    private const string NUMBER_STICKER = "#{0}";

    private int count;
    private bool isNew;
    private bool isStick;
    private bool isAsk;
    private bool isWait;
    private bool isSell;
    private bool isOpenPacket;

    static float impulsScale = 1.2f;

    private StickerController sticker;

    public string Number
    {
        get { return NumberText.text; }
        set
        {
            NumberText.text = value;
            // NumberText shows the raw value and NumberText2 shows it with a # prefix, for example
            // "12" and "#12".
            NumberText2.text = string.Format(NUMBER_STICKER, value);
        }
    }

    public int Count
    {
        get { return count; }
        set
        {
            count = value;
            // A count of 3 gives "3 stickers", while 1 or 0 gives "1 sticker" or "0 sticker".
            CountText.text = string.Format(COUNT_STICKERS_TEMPLATE, count, count > 1 ? "s" : string.Empty);
        }
    }

    public bool IsNew
    {
        get { return isNew; }
        set
        {
            isNew = value;
            UpdateState();
        }
    }

    public bool IsStick
    {
        get { return isStick; }
        set
        {
            isStick = value;
            UpdateState();
        }
    }

    public bool IsAsk
    {
        get { return isAsk; }
        set
        {
            isAsk = value;
            if (value)
            {
                // Setting Ask clears Wait and Sell; clearing Ask leaves them unchanged.
                isSell = isWait = false;
            }
            UpdateState();
        }
    }

    public bool IsWait
    {
        get { return isWait; }
        set
        {
            isWait = value;
            if (value)
            {
                isAsk = isSell = false;
            }
            UpdateState();
        }
    }

    public bool IsSell
    {
        get { return isSell; }
        set
        {
            isSell = value;
            if(value)
            {
                isAsk = isWait = false;
            }
            UpdateState();
        }
    }

    public bool IsOpenPacket
    {
        get { return isOpenPacket; }
        set
        {
            isOpenPacket = value;
            UpdateState();
        }
    }

    public StickerController Sticker
    {
        get { return sticker; }
        set
        {
            sticker = value;
            // The sticker's transform is reparented under Content on assignment.
            sticker.transform.SetParent(Content);
        }
    }

    private void UpdateState()
    {
        NewImage.gameObject.SetActive(isNew);
        // The Stick badge appears only when no other status badge would.
        StickImage.gameObject.SetActive(isStick && !isNew && !isAsk && !isWait && !isSell);
        AskImage.gameObject.SetActive(isAsk && !isNew);
        WaitImage.gameObject.SetActive(isWait && !isNew);
        SellImage.gameObject.SetActive(isSell && !isNew);
        // A waiting sticker that is not new is drawn at half opacity.
        if(isWait && !isNew)
        {
            GroupCanvas.alpha = 0.5f;
        }
        else
        {
            GroupCanvas.alpha = 1f;
        }
        // While a pack is being opened, the info panel is hidden and the #number label shows
        // instead.
        this.StickerInfo.SetActive(!isOpenPacket);
        NumberText2.gameObject.SetActive(isOpenPacket);
    }

    IEnumerator CoroutineInitScale(float start, float end, float timeAnimation, float waitTime = 0f)
    {
        // Waits for any running scale to finish, so the two coroutines started by InitScale run
        // one after the other.
        while (isScale)
        {
            yield return null;
        }
        isScale = true;
        if (waitTime > 0f)
        {
            yield return new WaitForSeconds(waitTime);
        }

        float time = 0f;
        float distance = end - start;
        // Applies the start scale at once, before the first frame of easing.
        Vector3 cScale = new Vector3(start, start, start);
        AllContent.localScale = cScale;
        do
        {
            time += Time.deltaTime;
            cScale.x = cScale.y = cScale.z = Interpolate.Ease(curveOfScale)(start, distance, time, timeAnimation);
            AllContent.localScale = cScale;
            // Skips the yield on the final pass, so the exact end value below is set in the same
            // frame.
            if (time <= timeAnimation)
            {
                yield return null;
            }
        }
        while (time <= timeAnimation);

        cScale.x = cScale.y = cScale.z = end;
        AllContent.localScale = cScale;
        isScale = false;
    }

    IEnumerator CoroutineInitMove(Vector3 start, float timeMove, float waitTime)
    {
        while (isScale)
        {
            yield return null;
        }

        // A move requested while another move runs is dropped, not queued.
        if (!isMove)
        {
            isMove = true;
            yield return null;
            // Maps the world-space start into this container's local space; the move ends at
            // endLocal, the local origin.
            Vector3 startLocal = transform.InverseTransformPoint(start);
            AllContent.localPosition = startLocal;
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            // Resets the scale to 1 before moving, overriding any scale left from a pulse.
            AllContent.localScale = Vector3.one;
            float time = 0f;
            Vector3 distance = endLocal - startLocal;
            Vector3 curPos = AllContent.localPosition;
            do
            {
                time += Time.deltaTime;
                curPos.x = Interpolate.Ease(curveOfMove)(startLocal.x, distance.x, time, timeMove);
                curPos.y = Interpolate.Ease(curveOfMove)(startLocal.y, distance.y, time, timeMove);
                curPos.z = Interpolate.Ease(curveOfMove)(startLocal.z, distance.z, time, timeMove);

                // A frame whose eased value is NaN keeps the previous position.
                if (!float.IsNaN(curPos.x) && !float.IsNaN(curPos.y) && !float.IsNaN(curPos.y))
                {
                    AllContent.localPosition = curPos;
                }

                if (time <= timeMove)
                {
                    yield return null;
                }
            }
            while (time <= timeMove);

            // Ends exactly at the origin, whatever the last eased step produced.
            AllContent.localPosition = endLocal;
            isMove = false;
        }
    }

    IEnumerator CoroutineInitFailMove(Vector3 start, float timeMove, float waitTime)
    {
        while (isScale)
        {
            yield return null;
        }

        // Uses the same gating as a move but does not move the content; after the optional wait it
        // only resets the scale to 1.
        if (!isMove)
        {
            isMove = true;
            yield return null;
            if (waitTime > 0f)
            {
                yield return new WaitForSeconds(waitTime);
            }

            AllContent.localScale = Vector3.one;
            isMove = false;
        }
    }

    public void InitMove(Vector3 start, float timeMove, float waitTime)
    {
        StartCoroutine(CoroutineInitMove(start, timeMove, waitTime));
    }

    public void InitFailMove(Vector3 start, float timeMove, float waitTime)
    {
        StartCoroutine(CoroutineInitFailMove(start, timeMove, waitTime));
    }

    /// <summary>
    /// Runs a two-step pulse: from start up to impulsScale (1.2) in 0.1 s after waitTime, then from
    /// 1.2 to end over timeScale. For example, start 0, end 1 and timeScale 0.3 give 0→1.2 in 0.1
    /// s, then 1.2→1 in 0.3 s.
    /// </summary>
    public void InitScale(float start, float end, float timeScale, float waitTime = 0f)
    {
        StartCoroutine(CoroutineInitScale(start, impulsScale, 0.1f, waitTime));
        StartCoroutine(CoroutineInitScale(impulsScale, end, timeScale));
    }

    /// <summary>
    /// The target of every move is the container's own origin.
    /// </summary>
    private Vector3 endLocal = Vector3.zero;
    bool isMove = false;
    bool isScale = false;

    void OnDisable()
    {
        // Deactivation stops running coroutines with their flags still set, so this clears the
        // flags and returns the content to rest, keeping later animations from being blocked.
        AllContent.localPosition = endLocal;
        AllContent.localScale = Vector3.one;
        isMove = false;
        isScale = false;
    }
}
