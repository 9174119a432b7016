/*
 * Slides a row of menu pages horizontally, with one page on screen at a time. On enable, FirstInit
 * parks every page except the first one page-width to the right and records those positions.
 * ForceNumberSlide enables the target page and has ScrollingSlide set start positions and a signed
 * travel distance for the outgoing and incoming pages. It then runs ChangeActivePage, which eases
 * both pages each frame and finally disables the outgoing page. The active flag blocks new
 * requests until that coroutine ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScrolling : MonoBehaviour
{
    [SerializeField]
    private Transform contentElements = null;
    [SerializeField]
    private float offsetPixelsBeforeSlide = 0f;
    [SerializeField]
    private List<Transform> elements = null;

    List<Image> buttons;

    private int currentSlide;
    private int prevSlide;
    private float currentTime;
    private Vector3 startPos;
    private Vector3 nextPos;
    private float offset;
    private int firstIndex;
    private int endIndex;
    private float distance;
    /// <summary>
    /// Stays true from a slide request until ChangeActivePage finishes; IsCanChangeSlide reports
    /// its inverse.
    /// </summary>
    private bool active = false;
    [SerializeField]
    private float timeOneScroling = 1f;
    [SerializeField]
    private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;

    private bool firstStart = true;
    /// <summary>
    /// Cleared after the first enable, so the layout in FirstInit runs only once.
    /// </summary>
    private bool changeSetting = true;
    /// <summary>
    /// Holds the x start point of each page for the current transition, indexed like elements;
    /// ScrollingSlide rewrites two entries per slide.
    /// </summary>
    private List<Vector3> startPositions = new List<Vector3>(3);

    void OnEnable()
    {
        FirstInit();
    }

    void FirstInit()
    {
        if(changeSetting)
        {
            if (elements.Count > 0)
            {
                if (firstStart)
                {
                    RectTransform r = elements[0].GetComponent<RectTransform>();
                    Vector2 size = r.rect.size;
                    startPos = r.localPosition;
                    nextPos = startPos;
                    // One slide step is the page width plus the gap. For example, an 800-wide page
                    // with a 20 gap gives 820, so the parked x is startPos.x + 820.
                    offset = (size.x + offsetPixelsBeforeSlide);
                    nextPos.x += offset;
                    firstStart = false;
                }
                startPositions.Clear();
                startPositions.Add(startPos);
                for (int i = 1; i < elements.Count; i++)
                {
                    // Every page but the first waits at the same parked spot off screen to the
                    // right.
                    elements[i].localPosition = nextPos;
                    startPositions.Add(nextPos);
                }
            }
            changeSetting = false;
        }
    }

    private void ScrollingSlide(bool right = true, int offsetIndex = 1)
    {
        if (elements.Count <= 1)
        {
            return;
        }
        // Returns the page from the previous transition to the parked spot before prevSlide is
        // overwritten.
        elements[prevSlide].localPosition = nextPos;
        prevSlide = currentSlide;
        if (right)
        {
            currentSlide += offsetIndex;
            // The wrap only matters for steps past either end. ForceNumberSlide passes the exact
            // index gap, so the result lands on the requested page.
            if (currentSlide >= elements.Count)
            {
                currentSlide = 0;
            }
        }
        else
        {
            currentSlide -= offsetIndex;
            if (currentSlide < 0)
            {
                currentSlide = elements.Count - 1;
            }
        }

        firstIndex = Mathf.Min(prevSlide, currentSlide);
        endIndex = Mathf.Max(prevSlide, currentSlide);

        // The outgoing page always starts from the on-screen spot.
        startPositions[prevSlide] = startPos;
        Vector3 oldValue = startPositions[prevSlide];

        // When moving to a higher index, the incoming page (endIndex) starts one step to the right
        // and distance is -offset, so both pages move left. With startPos.x 0 and offset 820, the
        // old page goes from 0 to -820 and the new one from 820 to 0. Pages between the two are
        // skipped.
        if (prevSlide == firstIndex)
        {
            for (int i = firstIndex + 1; i <= endIndex; i++)
            {
                if (i != firstIndex && i != endIndex)
                    continue;
                oldValue.x += offset;
                startPositions[i] = oldValue;
            }
            distance = (startPositions[firstIndex].x - startPositions[endIndex].x);
        }
        else if(active)
        {
            // When moving to a lower index, the incoming page (firstIndex) starts one step to the
            // left and distance is +offset, so both pages move right.
            for (int i = endIndex - 1; i >= firstIndex; i--)
            {
                if (i != firstIndex && i != endIndex)
                    continue;
                oldValue.x -= offset;
                startPositions[i] = oldValue;
            }
            distance = (startPositions[endIndex].x - startPositions[firstIndex].x);
        }
        currentTime = 0f;
        active = true;
    }

    IEnumerator ChangeActivePage()
    {
        do
        {
            currentTime += Time.deltaTime;
            for (int i = firstIndex; i <= endIndex; i++)
            {
                if (i != firstIndex && i != endIndex)
                    continue;
                Vector3 pos = elements[i].localPosition;
                // Eases x from the page's start position across distance over timeOneScroling,
                // given the elapsed time.
                pos.x = Interpolate.Ease(curveOfAnimation)(startPositions[i].x, distance, currentTime, timeOneScroling);
                // Once time runs out, the outgoing page snaps to the parked spot while the current
                // page keeps its eased value.
                elements[i].localPosition = currentTime < timeOneScroling || (currentSlide == i) ? pos : nextPos;
            }
            yield return null;
        } while (currentTime <= timeOneScroling);

        // After the animation, the outgoing page is hidden, an interstitial ad is requested, and
        // new slides are allowed again.
        elements[prevSlide].gameObject.SetActive(false);
        GameManager.Instance.ShowUnityAdsInterstitial();
        active = false;
    }

    /// <summary>
    /// Ignored while a transition runs or for the page already shown; the target page is enabled
    /// first so it is visible as it slides in.
    /// </summary>
    public void ForceNumberSlide(int numberSlide)
    {
        if (active || numberSlide == currentSlide)
            return;
        active = true;
        elements[numberSlide].gameObject.SetActive(true);
        // The direction is whether the target index is higher, and the step count is the index
        // gap, so currentSlide ends on numberSlide.
        ScrollingSlide(currentSlide < numberSlide, Mathf.Abs(currentSlide - numberSlide));
        StartCoroutine("ChangeActivePage");
    }

    public float TimeOneScroling
    {
        get { return timeOneScroling; }
    }

    public int CurrentSlide
    {
        get { return currentSlide; }
    }

    public void SetActiveSlide(int i, bool isActive = true)
    {
        elements[i].gameObject.SetActive(isActive);
    }

    public bool IsCanChangeSlide
    {
        get { return !active; }
    }
}
