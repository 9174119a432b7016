/*
 * Runs the album's page toolbar: a strip of ToolBarButton children under Content, one per page,
 * with a page counter, a highlighted current page and a panel that shows and hides. Init collects
 * the buttons in hierarchy order, and the page indexes and numbers used by the other methods
 * follow that order. SetCurrentPage updates the counter and selection and slides the strip so the
 * chosen button sits near the left edge. The first instance to run Start becomes the static
 * Instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using Google2u;

public class ToolbarController : MonoBehaviour
{
    [SerializeField]
    private Text countPage;
    [SerializeField]
    private Transform Content;
    [SerializeField]
    private AnimateMenu aMenu;
    [SerializeField]
    private GameObject FlagNewStickers;
    [SerializeField]
    private RotateObject arrowRotate;

	private static ToolbarController _instance;

    [SerializeField]
    private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;
    [SerializeField]
    private float TimeForCurrentTween = 0.2f;
    [SerializeField]
    private float sizeOneElement = 217;
    [SerializeField]
    private int offsetCountElements = 3;

    private const string FORMAT_COUNT_PAGES = "{0}/{1}";

    private List<ToolBarButton> buttons = new List<ToolBarButton>();
    /// <summary>
    /// -1 means no button has been selected yet.
    /// </summary>
    private int selectedPage = -1;

    public static ToolbarController Instance
    {
        get { return _instance; }
    }

    void Start()
    {
        // Later instances keep running but neither register themselves nor hide Content.
        if (_instance)
        {
            return;
        }
        _instance = this;
        HideContent();
    }

    public int GetNumberPage(AlbumPages.rowIds id)
    {
        // Returns a 1-based page number; an unknown id gives FindIndex -1 and therefore 0.
        return 1 + buttons.FindIndex(x => { return x.Id == id; });
    }

    public Sprite GetSpritePage(AlbumPages.rowIds id)
    {
        // Assumes the id exists, since a failed Find returns null before GetSpriteButton is
        // called.
        return buttons.Find(btn => btn.Id == id).GetSpriteButton();
    }

	public void Init()
	{
        buttons.Clear();
        foreach (ToolBarButton item in Content.GetComponentsInChildren<ToolBarButton>())
        {
            buttons.Add(item);
        }
    }

    private IEnumerator ChangePositionContent(Vector3 start, Vector3 end)
    {
        float time = 0;
        float distance = end.x - start.x;
        Vector3 curPos = Content.localPosition;
        do
        {
            time += Time.deltaTime;
            curPos.x = Interpolate.Ease(curveOfAnimation).Invoke(start.x, distance, time, TimeForCurrentTween);
            Content.localPosition = curPos;
            if (time <= TimeForCurrentTween)
            {
                yield return null;
            }
        }
        while (time <= TimeForCurrentTween);
        curPos.x = end.x;
        Content.localPosition = curPos;
    }

    public void SetCurrentPage(int number)
    {
        if (number >= buttons.Count)
        {
            return;
        }
        // The counter shows the selected page 1-based.
        countPage.text = string.Format(FORMAT_COUNT_PAGES, number+1, buttons.Count);
        if (selectedPage != -1)
        {
            buttons[selectedPage].SetSelect(false);
        }
        selectedPage = number;
        buttons[selectedPage].SetSelect(true);

        // Selecting a page that still has unstuck stickers closes the toolbar if it is open.
        if (buttons[selectedPage].IsHaveNotStickedStickers && aMenu.IsToolBarShow)
        {
            ToolbatShowHide();
        }

        Vector3 end = Content.localPosition;
        // The strip keeps offsetCountElements buttons before the selection. With 20 buttons and an
        // offset of 3 the upper bound is 13. Selecting index 10 gives firstVisible 7, so x becomes
        // -1519 at 217 units per button, and index 1 clamps to 0.
        int firstVisible = Mathf.Clamp(selectedPage-offsetCountElements, 0, buttons.Count-offsetCountElements - offsetCountElements-1);
        end.x = -Mathf.Clamp(firstVisible * sizeOneElement, 0, float.MaxValue);
        StartCoroutine(ChangePositionContent(Content.localPosition, end));
        
    }

    public void OnClickButton(AlbumPages.rowIds id)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].Id == id)
            {
                GameManager.Instance.ChangeCurrentPageInPages(i);
                break;
            }
        }
    }
    public List<ToolBarButton> GetButtons()
    {
        return buttons;
    }

	private void HideContent()
	{
		Content.gameObject.SetActive (false);
	}
    public void ToolbatShowHide()
    {
        aMenu.VertShowHide();
        arrowRotate.ChangeAngle();
        if (aMenu.IsToolBarShow)
        {
            Content.gameObject.SetActive (true);
        }
        else
        {
            // Content is deactivated only after the menu's hide animation has had time to finish.
            Invoke("HideContent", aMenu.TimeAnimation);
        }
    }
    public void SetFlagNewStickers(bool isHaveNew)
    {
        FlagNewStickers.SetActive(isHaveNew);
    }

    void OnEnable()
    {
        // Re-enabling always returns the toolbar to its closed state without animation.
        if (aMenu.IsToolBarShow)
        {
            aMenu.ForceHide();
            arrowRotate.ChangeAngle();
            Content.gameObject.SetActive(false);
        }
    }
}
