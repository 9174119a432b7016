/*
 * Drives one sticker in a UI album. It can be dragged toward its placement slot: if dropped within
 * the slot's size it flies there and plays a landing bounce, and otherwise it flies back to where
 * its first drag began. It can also be clicked, or moved to a position with scale and spin
 * animations. The move, scale and restore-parent coroutines set flags that the other coroutines
 * wait on, so landing and scaling follow a move, a move follows scaling, and ActiveAnimation
 * reports any of them running. Template state shows the sticker as a black silhouette with its
 * number, and a rare sticker hides its image behind a RareSticker child.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using Google2u;

/// <summary>
/// Start hooks OnClickSticker to this Button's onClick, so the component must be present.
/// </summary>
[RequireComponent(typeof(Button))]
public class StickerController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private Stickers.rowIds Id;
	[SerializeField]
	private float maxTimeForMove = 0.5f;
	[SerializeField]
	private float distanceForMaxTime = 2731f;
    [SerializeField]
    private Interpolate.EaseType curveOfMove;
    [SerializeField]
    private float TimeForLanding = 0.25f;
    [SerializeField]
    private Interpolate.EaseType curveOfLanding;
    [SerializeField]
	private bool isFluctuation;
    [SerializeField]
    private RareSticker rare;

    /// <summary>
    /// Sentinel meaning that no first drag position has been recorded yet.
    /// </summary>
    private static Vector3 EMPTY_VECTOR_3 = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

	public StickerContainer ParenContainer { get; set; }

    /// <summary>
    /// Recorded on the first allowed drag and reused as the return target for every later failed
    /// drop.
    /// </summary>
    private Vector3 startFirtsPos = EMPTY_VECTOR_3;

    
    private Image image;
	private Text stickerNumber;
    private EventTrigger et;
    private Button btn;
    private RectTransform rt;
    private Shadow shadow;

    private bool isDragEvent = false;
	private bool isDrag = false;
	public bool isTemplate = false;
    private bool activeMove = false;
    private bool activeScale = false;
    private bool activeRestoryParent = false;
	public bool IsCanDrag = false;
	public bool isFriend = false;
    private bool isRare = false;

    private Vector3 startPos;
    private FluctuationSticker fs;
    private bool startCompleted = false;
    /// <summary>
    /// Static, so every sticker shares one value; it is recomputed from the current screen in each
    /// Awake.
    /// </summary>
    private static float scaleSticker;
    private static float maxSizeSticker;


    private const float MAX_SIZE_STICKER = 1150;
    private const float SCALE_STICKER = 2.9f;

    /// <summary>
    /// Reference design size of 1536 x 2731; DEFAULT_ASPECT is their height/width ratio.
    /// </summary>
    private const float DEFAULT_HEIGHT = 2731f;
    private const float DEFAULT_WIDTH = 1536f;
    private const float DEFAULT_ASPECT = 1.7779948f;

    void Awake ()
    {
        // Scales the design constants by the screen's height/width ratio against the reference
        // aspect. On a 1080x1920 screen the ratio is about 1.778, the divisor is about 1 and
        // scaleSticker stays near 2.9. On a 1536x2048 screen the ratio is 1.333, the divisor is
        // about 1.3335, so scaleSticker is about 2.175 and maxSizeSticker about 862.
        scaleSticker = SCALE_STICKER/(DEFAULT_ASPECT / ((float)Screen.height / (float)Screen.width));
        maxSizeSticker = MAX_SIZE_STICKER/(DEFAULT_ASPECT / ((float)Screen.height / (float)Screen.width));

        // Needs a child named "Number" carrying a Text; if Find returns null, the GetComponent
        // call throws and Awake stops there.
        stickerNumber = transform.Find("Number").GetComponent<Text>();
        fs = GetComponent<FluctuationSticker>();
        btn = GetComponent<Button>();
        image = GetComponent<Image>();
		rt = GetComponent<RectTransform> ();
        shadow = GetComponent<Shadow>();

        // Runs the setter so the colour and number visibility match the serialized value from the
        // start.
        IsTemplate = isTemplate;
    }
    private void OnEnable()
    {
        // Unity calls Start once; later re-enables (and UpdateSticker) call it again here so the
        // number and template state are refreshed.
        if (startCompleted)
        {
            Start();
        }
    }
    /// <summary>
    /// Coroutines end when the GameObject is deactivated, so the flags are cleared here to keep
    /// ActiveAnimation from staying true.
    /// </summary>
    private void OnDisable()
    {
        activeMove = false;
        activeScale = false;
        activeRestoryParent = false;
    }

    void Start()
    {
        // The startCompleted check stops repeated Start calls from adding the click listener more
        // than once.
        if (btn && !startCompleted)
        {
            btn.onClick.AddListener(OnClickSticker);
        }
        StickerNumber = GameManager.Instance.GetStickerNumber(this.Id);

        if (fs)
        {
            fs.AutoStart = IsFluctuation;
        }
        // A template sticker whose number is showing takes its revealed state from the saved
        // IsStick entry for its ID.
        if (isTemplate && GameData.Instance.StickersAvailable.ContainsKey(ID) && stickerNumber.gameObject.activeSelf)
        {
            IsTemplate = GameData.Instance.StickersAvailable[ID].IsStick;
        }
        startCompleted = true;
    }
    
	void OnDestroy()
	{
		if (btn)
		{
			btn.onClick.RemoveListener(OnClickSticker);
		}
	}


    public bool IsTemplate
    {
        get { return isTemplate; }
        set
        {
            isTemplate = value;
			if (image != null)
			{
				Color c = image.color;
                // A template becomes a black silhouette by zeroing RGB; alpha is left untouched.
                c.r = c.g = c.b = isTemplate ? 0 : 1;
                image.color = c;
				stickerNumber.gameObject.SetActive(isTemplate);
                // On reveal, if this instance is the one registered for its ID in
                // PlacementStickersDict and its rare child is not yet shown, the image goes
                // transparent and the rare child is shown in its place.
                if (!isTemplate && rare != null && !rare.gameObject.activeSelf && GameManager.Instance.PlacementStickersDict.ContainsKey(this.ID) && 
                    GameManager.Instance.PlacementStickersDict[this.ID] == this)
                {
                    var color = image.color;
                    color.a = 0;
                    image.color = color;
                    IsRare = true;
                    rare.gameObject.SetActive(true);
                }
            }
        }
    }

	public bool IsRare
    {
        get { return isRare; }
        set
        {
            isRare = value;
            // Clearing the flag only drops the reference; the RareSticker object itself is not
            // deactivated here.
            if (!value)
            {
                rare = null;
            }
            var color = image.color;
            color.a = isRare ? 0f : 1.0f;
            image.color = color;
        }
    }

    public bool IsFluctuation
    {
        get { return isFluctuation; }
        set
        {
            isFluctuation = value;
            if (fs)
            {
                fs.enabled = value;
            }
        }
    }

    public bool IsShadow{
        get { return shadow.enabled; }
        set      
        {
            shadow.enabled = value;
        }
    }

    public RareSticker Rare
    {
        get { return rare; }
        set
        {
            rare = value;
            if (rare != null)
            {
                // worldPositionStays is false, so the rare child keeps its local layout under the
                // sticker.
                rare.transform.SetParent(transform,false);
            }
        }
    }


    #region IDragHandler implementation

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragEvent = true;
        if (IsCanDrag)
        {
            isDrag = true;
            if (startFirtsPos == EMPTY_VECTOR_3)
            {
                startFirtsPos = transform.position;
            }

            // The return target is always the first drag's position, not where the current drag
            // began.
            startPos = startFirtsPos;
		}
		else if (transform.parent != null)
		{
			// A sticker that may not be dragged passes the drag up the parent chain, so a
			// container above it can handle the gesture.
			transform.parent.gameObject.SendMessageUpwards("OnBeginDrag", eventData, SendMessageOptions.DontRequireReceiver);
		}
    }

    /// <summary>
    /// After waitTime it reparents the sticker and deactivates the given object, skipping whichever
    /// argument is null.
    /// </summary>
    private System.Collections.IEnumerator CoroutineRestoryParent(GameObject objectForDisable, Transform newParent, float waitTime)
    {
        activeRestoryParent = true;
        yield return new WaitForSeconds(waitTime);
        if (newParent != null)
        {
            transform.SetParent(newParent);
        }
        if (objectForDisable != null)
        {
            objectForDisable.SetActive(false);
        }
        activeRestoryParent = false;
    }
	#endregion


	#region IDragHandler implementation

    public void OnDrag(PointerEventData eventData)
    {
		if (isDrag)
		{
			transform.position = eventData.position;
		}
		else if (transform.parent != null)
		{
			transform.parent.gameObject.SendMessageUpwards("OnDrag", eventData, SendMessageOptions.DontRequireReceiver);
		}
    }

    #endregion


	#region IDragHandler implementation

    
    public void OnEndDrag(PointerEventData eventData)
    {
        isDragEvent = false;
        if (isDrag)
        {
            isDrag = false;
            StickerController sc = GameManager.Instance.GetPlacementSticker(Id);

            // The slot's position is taken into this sticker's local space and compared with the
            // slot's full sizeDelta per axis. For a 200x200 slot, an offset of (150, -90) lands,
            // while an offset of (250, 0) flies back.
            Vector3 posRelative = transform.InverseTransformPoint(sc.transform.position);
            Vector2 sizeRelative = sc.GetComponent<RectTransform>().sizeDelta;


            if (Mathf.Abs(posRelative.x) <= sizeRelative.x && Mathf.Abs(posRelative.y) <= sizeRelative.y)
			{
				// Both coroutines start together; CoroutineLanding waits while activeMove is true,
				// so the bounce plays only after arrival.
				StartCoroutine(CoroutineMove(this.transform.position, sc.transform.position));
				StartCoroutine(CoroutineLanding());
                SoundManager.Instance.PlayStickSticker(1f);
                IsFluctuation = false;
                if (fs)
                {
                    fs.StopAnimation();
                }
            }
			else
			{
				StartCoroutine(CoroutineMove(this.transform.position, startPos));
                SoundManager.Instance.PlayFlySingleSticker();
            }
        }
		else if (transform.parent != null)
		{
			transform.parent.gameObject.SendMessageUpwards("OnEndDrag", eventData, SendMessageOptions.DontRequireReceiver);
		}
    }

    #endregion
	/// <summary>
	/// A timeMove of -1 means the duration scales with the local distance. With the defaults of 0.5
	/// s over 2731 units, a distance of 1365.5 takes 0.25 s.
	/// </summary>
	private IEnumerator CoroutineMove(Vector3 start, Vector3 end, float timeMove = -1)
    {
        // A move waits until any scaling has finished.
        while (activeScale)
        {
            yield return null;
        }
        activeMove = true;

        float time = 0;
        Vector3 distance = end-start;
		if (timeMove == -1)
		{
			timeMove = maxTimeForMove * Mathf.Abs((transform.InverseTransformPoint(end) - transform.InverseTransformPoint(start)).magnitude)/ distanceForMaxTime;
		}
        Vector3 curPos = transform.position;
        // The loop eases each axis separately and runs at least one step; afterward the position
        // is snapped exactly to end.
        do
        {
            time += Time.deltaTime;
            curPos.x = Interpolate.Ease(curveOfMove).Invoke(start.x, distance.x, time, timeMove);
            curPos.y = Interpolate.Ease(curveOfMove).Invoke(start.y, distance.y, time, timeMove);
            curPos.z = Interpolate.Ease(curveOfMove).Invoke(start.z, distance.z, time, timeMove);
            if (!float.IsNaN(curPos.x) && !float.IsNaN(curPos.y) && !float.IsNaN(curPos.y))
                transform.position = curPos;
            if (time <= timeMove)
            {
                yield return null;
            }
        }
        while (time <= timeMove);
        transform.position = end;

        activeMove = false;
    }

    private IEnumerator CoroutineLanding()
    {
        while (activeMove)
        {
            yield return null;
        }
        // Landing turns off dragging and reveals the sticker. It then eases the scale from 1 up to
        // 1.2, fires the particles, eases back down to 1 and snaps to exactly one. Finally it
        // hides the shadow and reports the sticker as stuck.
        activeScale = true;
		IsCanDrag = false;
		IsTemplate = false;

        float time = 0;
        float distance = 0.2f;
        float timeLanding = TimeForLanding;
        Vector3 curScale = transform.localScale;

        float startScale = 1f;
        do
        {
            time += Time.deltaTime;
            curScale.x = Interpolate.Ease(curveOfLanding).Invoke(startScale, distance, time, timeLanding);
            curScale.y = curScale.z = curScale.x;
            transform.localScale = curScale;
            if (time <= timeLanding)
            {
                yield return null;
            }
        }
        while (time <= timeLanding);

        time = 0;
        distance = -0.2f;
        startScale = 1.2f;
        
        GameManager.Instance.PlayParticleSticked(transform);
        do
        {
            time += Time.deltaTime;
            curScale.x = Interpolate.Ease(curveOfLanding).Invoke(startScale, distance, time, timeLanding);
            curScale.y = curScale.z = curScale.x;
            transform.localScale = curScale;
            if (time <= timeLanding)
            {
                yield return new WaitForEndOfFrame();
            }
        }
        while (time <= timeLanding);
        transform.localScale = Vector3.one;
        activeScale = false;

        
        shadow.enabled = false;
        
        GameManager.Instance.StickedSticker(this);
    }

    private IEnumerator CoroutineScale(bool toBig)
    {
        while (activeMove)
        {
            yield return null;
        }

        // The fit is the largest uniform scale that keeps both sides within maxSizeSticker. A
        // 500x400 rect with a maxSizeSticker of 1150 gives min(2.3, 2.875), which is 2.3. A rare
        // sticker uses scaleSticker times the rare container's x scale instead.
        var fitScale = Mathf.Min(maxSizeSticker / rt.sizeDelta.x, maxSizeSticker / rt.sizeDelta.y);
        if (rare != null)
        {
            fitScale = scaleSticker * rare.ScaleForContainer.x;
        }

        // A zero or negative rect size falls back to scaleSticker, which keeps the division
        // results from being used.
        var deltaScale = rt.sizeDelta.x <= 0 || rt.sizeDelta.y <= 0? scaleSticker: fitScale;
        activeScale = true;

        float time = 0;
        // Distances are measured from the current scale, so growing targets deltaScale and
        // shrinking always returns to 1.
        float distance = toBig? (deltaScale - transform.localScale.x) : ((transform.localScale.x - 1) * -1);
        float timeLanding = TimeForLanding;
        Vector3 curScale = transform.localScale;

        float startScale = curScale.x;
        do
        {
            time += Time.deltaTime;
            curScale.x = Interpolate.Ease(curveOfLanding).Invoke(startScale, distance, time, timeLanding);
            curScale.y = curScale.z = curScale.x;
            transform.localScale = curScale;
            if (time <= timeLanding)
            {
                yield return null;
            }
        }
        while (time <= timeLanding);

        activeScale = false;
    }

    private IEnumerator CoroutineRotate(bool right, float timeRotate)
    {
        while (activeScale)
        {
            yield return null;
        }
        float time = 0;
        // A full turn, clockwise or counter-clockwise depending on right; afterward z is reset to
        // 0.
        float distance = right? 360 : -360;
        Vector3 curAngle = rt.localEulerAngles;
        float start = curAngle.z;
        do
        {
            time += Time.deltaTime;
            curAngle.z = Interpolate.Ease(curveOfMove).Invoke(start, distance, time, timeRotate);
            if (!float.IsNaN(curAngle.x) && !float.IsNaN(curAngle.y) && !float.IsNaN(curAngle.y))
                rt.localEulerAngles = curAngle;
            if (time <= timeRotate)
            {
                yield return null;
            }
        }
        while (time <= timeRotate);
        curAngle.z = 0;
        rt.localEulerAngles = curAngle;
    }

    private void OnClickSticker()
    {
        // Clicks are ignored while moving or scaling, and also while a drag is in progress.
        if (activeScale || activeMove)
        {
            return;
        }
        if (!isDragEvent)
        {
            GameManager.Instance.ClickSticker(this);
        }
    }



    public Stickers.rowIds ID
    {
        get
        {
            return Id;
        }
        set
        {
            this.Id = value;
        }
    }

    public string StickerNumber
    {
        get
        {
            return this.stickerNumber.text;
        }
        set
        {
            this.stickerNumber.text = value;
        }
    }

    public Image StickerImage
    {
        get
        {
            return this.image;
        }
    }

    public Vector2 SizeSticker
    {
        get { return rt.sizeDelta; }
    }

	public bool ActiveAnimation
	{
		get 
		{
			return activeMove || activeScale || activeRestoryParent;
		}
	}

	public void SetNativeSize()
	{
		this.image.SetNativeSize ();
	}

    public void UpdateSticker()
    {
        OnEnable();
    }

    public void EnableRareAnimation(bool isEnable)
    {
        // Indexes PlacementStickersDict directly, so an entry for this ID must exist. The toggle
        // applies only to stickers other than the registered placement instance.
        if (rare != null && GameManager.Instance.PlacementStickersDict[this.ID] != this)
        {
            var color = image.color;
            color.a = this.isRare && isEnable ? 0f : 1.0f;
            image.color = color;
            rare.gameObject.SetActive(isEnable);
        }
    }

    public void ResetRare()
    {
        if (rare != null)
        {
            rare.gameObject.SetActive(false);
            if (image != null)
            {
                var color = image.color;
                color.a = 1f;
                image.color = color;
            }
        }
    }

    /// <summary>
    /// When growing, the move starts first and the scale waits for it, while rotation begins at
    /// once alongside the move. When shrinking, the scale starts first and both the move and the
    /// rotation wait for it. The parent is then restored after TimeForLanding plus the 0.2 s move.
    /// </summary>
    public void MoveToPosition(Vector3 newWorldPosition, bool toBigScale = true, GameObject objectForDisable = null, Transform newParent = null)
    {
        if (toBigScale)
        {
            StartCoroutine(CoroutineMove(this.transform.position, newWorldPosition, 0.2f));
            
            StartCoroutine(CoroutineScale(toBigScale));
        }
        else
        {
            StartCoroutine(CoroutineScale(toBigScale));

            StartCoroutine(CoroutineMove(this.transform.position, newWorldPosition, 0.2f));
            
            StartCoroutine(CoroutineRestoryParent(objectForDisable, newParent, TimeForLanding + 0.2f));
        }
        StartCoroutine(CoroutineRotate(toBigScale, 0.2f));
    }

}
