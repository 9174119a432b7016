using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Scales the button down while the pointer is both down and over it, and plays the click sound on
/// release.
/// </summary>
public class MenuButton : MonoBehaviour,
        IPointerDownHandler,
        IPointerUpHandler,
        IPointerEnterHandler,
        IPointerExitHandler
{
    [SerializeField]
    private bool IsShowTitle = false;

    bool isDown = false;                        // Track whether the button state is Down or Up
    bool isEnter = false;
    
    Text title;
    protected Button btn;                       // Reference to the Button component

    public Vector3 DefaultScale = Vector3.one;
    public Vector3 PressedScale = new Vector3(0.9f, 0.9f, 0.9f);
    
    private string pendingTitle = null;

    /// <summary>
    /// A title set before Awake is kept in pendingTitle and applied here once the Text child is found.
    /// </summary>
    protected void Awake()
    {
        btn = gameObject.GetComponent<Button>();
        Transform t = transform.Find("Title");
        if (t)
        {
            title = t.GetComponent<Text>();
            title.gameObject.SetActive(IsShowTitle);
            if (pendingTitle != null)
            {
                title.text = pendingTitle;
                pendingTitle = null;
            }
        }
    }

    public virtual void SetPressed()        // Gets called when the button is pressed
    {
        transform.localScale = PressedScale;
    }
    
    public virtual void SetNotPressed()     // Resets to default state
    {
        transform.localScale = DefaultScale;
    }

    public virtual void UpdateState()       // Determines which state the button should be in
    {
        // Non-interactable buttons keep whatever scale they had.
        if (btn != null && !btn.interactable)
        {
            return;
        }
        if (isDown && isEnter)
        {
            SetPressed();
        }
        else
        {
            SetNotPressed();
        }
    }

    #region Button Events

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        isEnter = true;
        UpdateState();
    }

    /// <summary>
    /// The click sound plays on every release, including when the pointer was dragged off the
    /// button.
    /// </summary>
    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        isEnter = false;
        UpdateState();
        SoundManager.Instance.PlayButtonClick();
    }

    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        isEnter = true;
        UpdateState();
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        isEnter = false;
        UpdateState();
    }

    #endregion

    /// <summary>
    /// Stores the value until Awake when the title Text is not found yet.
    /// </summary>
    public string Title
    {
        set
        {
            if (title != null)
            {
                title.text = value;
            }
            else
            {
                pendingTitle = value;
            }
        }
    }
}
