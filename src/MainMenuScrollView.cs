using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Класс-Аниматор движения ScrollRect
/// </summary>
public class MainMenuScrollView : MonoBehaviour
{
  #region Variables
  /// <summary>
  /// Список ScrollView
  /// </summary>
  [SerializeField]
  private ScrollRect listScrollView;
  /// <summary>
  /// Кнопка с левой стрелкой
  /// </summary>
  [SerializeField]
  private UnityEngine.UI.Button buttonLeft;
  /// <summary>
  /// Кнопка с правой стрелкой
  /// </summary>
  [SerializeField]
  private UnityEngine.UI.Button buttonRight;

  /// <summary>
  /// Массив контроллеров каждой страницы
  /// </summary>
  private PageController[] pages;
  /// <summary>
  /// Интрополятор Скрола
  /// </summary>
  [SerializeField]
  private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;
  /// <summary>
  /// Приводить ли позицию скрола к стабильным точкам
  /// </summary>
  [SerializeField]
  private bool normalisedPosition = true;
  /// <summary>
  /// Необходимая точность для определения, где мы находимся
  /// </summary>
  [SerializeField]
  private float precision = 0.001f;
  /// <summary>
  /// Список точек где можно сделать остановку, такой список проще для понимания движения ScrollView
  /// </summary>
  private List<float> stablePoint;
  /// <summary>
  /// Время анимации
  /// </summary>
  [SerializeField]
  private float timeTween = 1f;
  /// <summary>
  /// Время, которое будет выполняться анимация в данный момент
  /// </summary>
  private float timeForCurrentTween;
  /// <summary>
  /// Количество элементов для сдвига, не меньше одного
  /// </summary>
  [SerializeField]
  private int countElementMove = 1;
  /// <summary>
  /// Начальная позиция, точка отсчёта
  /// </summary>
  private float startPos;
  /// <summary>
  /// Позиция для финального перемещения
  /// </summary>
  private float newPos = -1;
  /// <summary>
  /// Часть всех элементов
  /// </summary>
  private float onePart;
  /// <summary>
  /// Текущая позиция в списке stablePoint(шаг сетки, что бы двигаться по сетке)
  /// </summary>
  private int curStablePos;
  /// <summary>
  /// Текущая страница
  /// </summary>
  private int curPage = 0;

  /// <summary>
  /// Активна ли анимация
  /// </summary>
  bool active = false;

  /// <summary>
  /// Активна ли мышь на скроле
  /// </summary>
  bool activeMouse;
  /// <summary>
  /// Последняя позиция, при окончании скролинга мышью
  /// </summary>
  Vector2 lastValueScroll = new Vector2(-1, -1);
  /// <summary>
  /// Значение перед скроллером
  /// </summary>
  float valueBeforeScrole;
  #endregion
  #region Properties
  /// <summary>
  /// Состояние мыши
  /// </summary>
  public bool ActiveMouse
  {
    set
    {
      activeMouse = value;
      // x of -1 marks that no drag value was captured since the last release.
      if (!value && lastValueScroll.x != -1)
      {
        // Overscroll past either end counts as the end itself, so it never turns past a page.
        lastValueScroll.x = Mathf.Clamp01(lastValueScroll.x);
        // A drag over 0.1 of the normalized width turns the page; smaller drags snap back to the
        // nearest stable point.
        if (valueBeforeScrole > lastValueScroll.x && valueBeforeScrole - lastValueScroll.x > 0.1f)
        {
          MovePrev();
        }
        else if (valueBeforeScrole < lastValueScroll.x && valueBeforeScrole - lastValueScroll.x < -0.1f)
        {
          MoveNext();
        }
        else
        {
          MoveRestory();
        }
        lastValueScroll.x = -1;
      }
    }
  }
  #endregion

  #region Unity metods
  /// <summary>
  /// Инициализация, расставление по сеткам, округление позиции, что бы кратно было перемещение
  /// </summary>
  private void OnEnable()
  {
    // With one child or none there is nothing to page through, so the arrows are disabled and
    // setup is skipped.
    if (listScrollView.content.childCount <= 1)
    {
      if (buttonLeft != null)
        buttonLeft.interactable = false;
      if (buttonRight != null)
        buttonRight.interactable = false;
      return;
    }

    if (countElementMove < 1)
      countElementMove = 1;

    pages = listScrollView.content.GetComponentsInChildren<PageController>(true);

    // Always three stable points, 0, 0.5 and 1: at most three pages are shown at once, previous,
    // current and next.
    int stablePointCount = 3;

    if (stablePoint == null)
      stablePoint = new List<float>(stablePointCount);

    stablePoint.Clear();
    // Listeners are added on every enable; OnDisable removes them so they are not doubled.
    listScrollView.onValueChanged.AddListener(OnScrollValueChanged);

    // With three points onePart is 0.5; the loop adds 0 and 0.5 and stops at 1, which is added
    // exactly after the loop to avoid float drift.
    onePart = 1f / (stablePointCount - 1);
    float start = 0;
    do
    {
      stablePoint.Add(start);
      start += onePart;
    }
    while (start < 1);
    stablePoint.Add(1);

    listScrollView.horizontalNormalizedPosition = 0;
    if (buttonLeft != null)
      buttonLeft.onClick.AddListener(MovePrev);
    if (buttonRight != null)
      buttonRight.onClick.AddListener(MoveNext);
    ChangeStateButton(listScrollView.horizontalNormalizedPosition);

    UpdateScroll();
  }

  private void UpdateScroll(int newPage = -1)
  {
    for (int i = 0; i < pages.Length; i++)
    {
      // Only the current page, its neighbours, and the target page during a jump stay active, so
      // content stays three pages wide and the stable points map to pages.
      pages[i].gameObject.SetActive(i == curPage || i == newPage || ((i == curPage - 1 || i == curPage + 1) && newPage == -1));
    }
    if (newPage == -1)
    {
      if (curPage == 0)
      {
        // At the first page the view shows pages 0 to 2 at position 0; at the last it shows the
        // final three at position 1, or both pages when there are only two.
        pages[Mathf.Min(2, pages.Length - 1)].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[0];
      }
      else if (curPage == pages.Length - 1)
      {
        pages[Mathf.Max(pages.Length - 3, 0)].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[2];
      }
      else
      {
        listScrollView.horizontalNormalizedPosition = stablePoint[1];
      }
    }
    else
    {
      pages[newPage].gameObject.SetActive(true);
      // Each case picks which neighbour stays visible so the start position and newPos sit on
      // adjacent or end stable points of the three-page strip.
      if (newPage > curPage && curPage != 0)
      {
        pages[curPage - 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[1];
        newPos = stablePoint[2];
      }
      else if (newPage < curPage && curPage != pages.Length - 1)
      {
        pages[curPage + 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[1];
        newPos = stablePoint[0];
      }
      else if (newPage == pages.Length - 1 && curPage != 0)
      {
        pages[curPage - 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[1];
        newPos = stablePoint[2];
      }
      else if (newPage == 0 && curPage != pages.Length - 1)
      {
        pages[curPage + 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[1];
        newPos = stablePoint[0];
      }
      else if (newPage != pages.Length - 1 && curPage == 0)
      {
        pages[newPage + 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[0];
        newPos = stablePoint[1];
      }
      else if (newPage != 0 && curPage == pages.Length - 1)
      {
        pages[newPage - 1].gameObject.SetActive(true);
        listScrollView.horizontalNormalizedPosition = stablePoint[2];
        newPos = stablePoint[1];
      }
      else if (curPage == 0)
      {
        listScrollView.horizontalNormalizedPosition = stablePoint[0];
        newPos = stablePoint[2];
      }
      else
      {
        listScrollView.horizontalNormalizedPosition = stablePoint[2];
        newPos = stablePoint[0];
      }
      curPage = newPage;
    }
    // Baseline for measuring the next mouse drag in ActiveMouse.
    valueBeforeScrole = listScrollView.horizontalNormalizedPosition;
  }

  /// <summary>
  /// Удаление подписок при выключении панели
  /// </summary>
  private void OnDisable()
  {
    if (buttonLeft != null)
      buttonLeft.onClick.RemoveListener(MovePrev);
    if (buttonRight != null)
      buttonRight.onClick.RemoveListener(MoveNext);
    listScrollView.onValueChanged.RemoveListener(OnScrollValueChanged);
    // A page tween cut off here leaves no pending target, so input works when the view is back.
    StopCoroutine("moveNewPos");
    newPos = -1;
    active = false;
  }
  #endregion

  /// <summary>
  /// Получаем текущую точку из списка stablePoint
  /// </summary>
  /// <param name="point">Значение позиции</param>
  /// <returns></returns>
  private int GetCurrentPos(float point)
  {
    for (int i = 0; i < stablePoint.Count; i++)
      if (point >= stablePoint[i] - precision && point <= stablePoint[i] + precision)
        return i;
    // Falls back to index 0 when the value is not within precision of any stable point.
    return 0;
  }
  /// <summary>
  /// Возвращает близжайшую точку из списка stablePoint
  /// </summary>
  /// <param name="newPoint">Новая позия</param>
  /// <returns></returns>
  private float GetNearestStablePoint(float newPoint)
  {
    float prev = 0f;
    float next = 0f;
    foreach (var point in stablePoint)
    {
      if (point == newPoint)
      {
        return point;
      }
      if (point < newPoint)
      {
        prev = point;
      }
      else
      {
        next = point;
        break;
      }
    }
    // Ties go to the next point; e.g. 0.25 between 0 and 0.5 returns 0.5.
    return next - newPoint > newPoint - prev ? prev : next;
  }

  private System.Collections.IEnumerator moveNewPos()
  {
    active = true;
    float time = 0;
    ChangeStateButton(newPos);
    float distance = newPos - startPos;
    curStablePos = GetCurrentPos(newPos);
    // The toolbar is told the new page when the tween starts, the page sound plays when it ends.
    GameManager.Instance.ChangeCurrentPageInToolBar(curPage);
    do
    {
      time += Time.deltaTime;

      // Ease is given start, change, elapsed time and duration; with a zero duration the loop runs
      // once and the final assignment snaps to newPos.
      listScrollView.horizontalNormalizedPosition =
        Interpolate.Ease(curveOfAnimation).Invoke(startPos, distance, time, timeForCurrentTween);
      if (time <= timeForCurrentTween)
        yield return null;
    }
    while (time <= timeForCurrentTween);
    GameManager.Instance.PlaySoundForPageInAlbum(curPage);
    listScrollView.horizontalNormalizedPosition = newPos;
    // Resetting newPos to -1 re-enables MoveNext, MovePrev and MoveRestory, which ignore input
    // while a move is pending.
    newPos = -1;
    active = false;
    // Rebuilds the three-page window around the new page and recentres the position.
    UpdateScroll();
  }

  private void ChangeStateButton(float xPos)
  {
    if (buttonLeft != null)
      buttonLeft.interactable = !(curPage == 0);

    if (buttonRight != null)
      buttonRight.interactable = !(curPage == pages.Length - 1);
  }

  /// <summary>
  /// Получить сдвиг у количества кусков
  /// </summary>
  /// <param name="offsetPos"></param>
  /// <returns></returns>
  private float GetOffset(float offsetPos)
  {
    do
    {
      // Subtracts onePart at least once and stops at zero or below; any other result means the
      // value is not a multiple of onePart.
      offsetPos -= onePart;
    } while (offsetPos > 0);
    return offsetPos;
  }
  /// <summary>
  /// Установка новой позиции
  /// </summary>
  /// <param name="moveRight">Смещение вправо или влево</param>
  private void GetNewPos(bool moveRight = true)
  {
    timeForCurrentTween = timeTween;
    startPos = listScrollView.horizontalNormalizedPosition;
    if (moveRight)
      newPos = GetNearestStablePoint(Mathf.Clamp01((newPos == -1 ? startPos : newPos) + onePart));
    else
      newPos = GetNearestStablePoint(Mathf.Clamp01((newPos == -1 ? startPos : newPos) - onePart));
  }

  /// <summary>
  /// Перейти на следующий элемент
  /// </summary>
  public void MoveNext()
  {
    // A pending target blocks new steps until the running tween finishes.
    if (newPos != -1)
    {
      return;
    }
    SoundManager.Instance.PlayButtonClick();
    // Coroutines are stopped and started by name, so the method name string must stay in sync with
    // moveNewPos.
    StopCoroutine("moveNewPos");
    GetNewPos(true);
    curPage++;
    StartCoroutine("moveNewPos");
  }
  /// <summary>
  /// Перейти на предыдущий элемент
  /// </summary>
  public void MovePrev()
  {
    if (newPos != -1)
    {
      return;
    }
    SoundManager.Instance.PlayButtonClick();
    StopCoroutine("moveNewPos");
    GetNewPos(false);
    curPage--;
    StartCoroutine("moveNewPos");
  }
  public void MoveRestory()
  {
    if (newPos != -1)
      return;
    StopCoroutine("moveNewPos");
    timeForCurrentTween = timeTween;
    startPos = listScrollView.horizontalNormalizedPosition;
    newPos = GetNearestStablePoint(listScrollView.horizontalNormalizedPosition);
    StartCoroutine("moveNewPos");
  }

  /// <summary>
  /// Обработка изменения позиции скрола
  /// </summary>
  /// <param name="value"></param>
  private void OnScrollValueChanged(Vector2 value)
  {
    if (active)
      return;
    if (!normalisedPosition)
    {
      ChangeStateButton(value.x);
      return;
    }
    if (activeMouse)
    {
      lastValueScroll = value;
    }
  }
  /// <summary>
  /// Приводит позицию к стабильной
  /// </summary>
  /// <param name="value"></param>
  private void OptimisationPosition(Vector2 value, bool fromMouse = false)
  {
    float oldPos = GetOffset(Mathf.Clamp01(value.x));
    if (oldPos != 0)
    {
      StopCoroutine("moveNewPos");
      startPos = listScrollView.horizontalNormalizedPosition;
      newPos = GetNearestStablePoint(startPos);
      int i = GetCurrentPos(newPos);
      if (curStablePos != i)
      {
        // Only one page of change is taken per snap, clamped to valid page indices.
        curPage = Mathf.Clamp(curPage + (curStablePos > i ? -1 : 1), 0, pages.Length - 1);
      }
      // Duration scales with distance in parts, capped at timeTween; e.g. 0.25 away with onePart
      // 0.5 gives 0.5 seconds.
      timeForCurrentTween = Mathf.Abs(startPos - newPos) / onePart;
      if (timeForCurrentTween > timeTween)
        timeForCurrentTween = timeTween;
      StartCoroutine("moveNewPos");
    }
  }

  public void ReInit()
  {
    // Runs teardown first so listeners are not added twice.
    OnDisable();
    OnEnable();
  }
  /// <summary>
  /// Установить элемент списка по умолчанию
  /// </summary>
  /// <param name="number">Порядковый номер</param>
  public void SetCurrentElement(int number, bool immediately = false)
  {
    if (number != curPage)
    {
      StopCoroutine("moveNewPos");
      startPos = listScrollView.horizontalNormalizedPosition;
      UpdateScroll(number);
      // An immediate change uses zero duration, so the tween snaps on its first frame.
      timeForCurrentTween = immediately ? 0 : (Mathf.Abs(startPos - newPos) / onePart);
      if (timeForCurrentTween > timeTween)
        timeForCurrentTween = timeTween;
      StartCoroutine("moveNewPos");
    }
  }

  public void SetFirstElement()
  {
    if (curPage != 0)
    {
      StopCoroutine("moveNewPos");
      newPos = -1;
      active = false;
      // Jumps without a tween, then rebuilds the page window for page 0.
      listScrollView.horizontalNormalizedPosition = 0;
      curPage = 0;
      UpdateScroll();
      GameManager.Instance.ChangeCurrentPageInToolBar(0);
      ChangeStateButton(0);
    }
  }
}
