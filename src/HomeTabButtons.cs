/*
 * Shows the sticker tab's buttons and packet icons and animates each one that has just appeared
 * flying into place. Start records every button's resting position and derives an offset start
 * point for each, plus the bounds used to place packets. InitMove starts CoroutineInitMove, which
 * waits out any pass still running and calls UpdateStateButtons to show or hide elements from the
 * GameData packet counts. It then launches each marked element through MoveObject.InitMove, with a
 * growing delay and a matching fly sound. Extra packet icons are cloned from the templates when
 * needed and are later hidden, not removed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Главный класс-контроллер кнопок вкладки "Наклейки"
/// </summary>
public partial class HomeTabButtons : MonoBehaviour
{
  #region GameObject
  /// <summary>
  /// Кнопка "Ввести код стикера"
  /// </summary>
  [SerializeField]
  private MoveObject EnterStickerCodeBtn;
  /// <summary>
  /// Кнопка "Бесплатные наклейки каждый твой час"
  /// </summary>
  [SerializeField]
  private MoveObject FreeStickersAfterTime;
  /// <summary>
  /// Кнопка "Получить бесплатный паке прямо сейчас"
  /// </summary>
  [SerializeField]
  private MoveObject GetFreePacketBtn;
  /// <summary>
  /// Кнопка "Купить паке"
  /// </summary>
  [SerializeField]
  private MoveObject GetBuyPacketBtn;
  /// <summary>
  /// Кнопка "Больше игр"
  /// </summary>
  [SerializeField]
  private MoveObject MoreGamesBtn;
  /// <summary>
  /// Инкапсулированный элемент, что бы указать, что реклама через UnityAds not available
  /// </summary>
  [SerializeField]
  private GameObject NotAvailable;
  /// <summary>
  /// Паке - FREE
  /// </summary>
  [SerializeField]
  private MoveObject FreePacket;
  /// <summary>
  /// Паке - COMMON
  /// </summary>
  [SerializeField]
  private MoveObject CommonPacket;
  /// <summary>
  /// Паке - UNCOMMON
  /// </summary>
  [SerializeField]
  private MoveObject UncommonPacket;
  /// <summary>
  /// Паке - RARE
  /// </summary>
  [SerializeField]
  private MoveObject RarePacket;
  /// <summary>
  /// Верхняя точка, до которой может долетать пакет с разброса
  /// </summary>
  [SerializeField]
  private Transform PointTopMax;
  /// <summary>
  /// Нижняя точка, ниже которой не может точка данного пакета
  /// </summary>
  [SerializeField]
  private Transform PointTopMin;
  #endregion
  /// <summary>
  /// Время полёта кнопки
  /// </summary>
  [SerializeField]
  private float TimeMove = 0.2f;
  /// <summary>
  /// Задержка перед запуском первой кнопки
  /// </summary>
  [SerializeField]
  private float WaitFirstButton = 0.2f;
  /// <summary>
  /// Задержка между кнопками
  /// </summary>
  [SerializeField]
  private float WaitNextButton = 0.1f;
  #region List Packets
  /// <summary>
  /// Parallel lists: index i of a packet list pairs with index i of the matching move list below.
  /// Start puts each template at index 0, and UpdateStateButtons appends clones to both lists
  /// together.
  /// </summary>
  private List<MoveObject> FreePackets = new List<MoveObject>(2);
  private List<MoveObject> CommonPackets = new List<MoveObject>(2);
  private List<MoveObject> UncommonPackets = new List<MoveObject>(2);
  private List<MoveObject> RarePackets = new List<MoveObject>(2);

  /// <summary>
  /// Set by UpdateStateButtons to true only for a packet that was hidden and is now shown, so a
  /// normal pass animates just the new arrivals.
  /// </summary>
  private List<bool> moveFreePackets = new List<bool>(2);
  private List<bool> moveCommonPackets = new List<bool>(2);
  private List<bool> moveUncommonPackets = new List<bool>(2);
  private List<bool> moveRarePackets = new List<bool>(2);
  #endregion

  #region Vector3
  /// <summary>
  /// Resting positions captured in Start; each element flies from its start* value to this one.
  /// </summary>
  private Vector3 posFreeStickersAfterTime;
  private Vector3 posGetFreePacketBtn;
  private Vector3 posGetBuyPacketBtn;
  private Vector3 posMoreGamesBtn;
  private Vector3 posEnterStickerBtn;

  /// <summary>
  /// Copies of the resting positions that Start moves 200 units down, or 200 units left for
  /// MoreGamesBtn, to serve as fly-in origins.
  /// </summary>
  private Vector3 startFreeStickersAfterTime;
  private Vector3 startGetFreePacketBtn;
  private Vector3 startGetBuyPacketBtn;
  private Vector3 startMoreGamesBtn;

  /// <summary>
  /// Positions of the FREE and RARE templates; Start derives the packet x range and floor from
  /// them.
  /// </summary>
  private Vector3 startFreePacket;
  private Vector3 startRarePacket;

  private Vector3 startEnterStickerBtn;
  #endregion
  /// <summary>
  /// Минимально и максимально допутимые позиции по X для падения пакетов
  /// </summary>
  private Vector2 minMaxX;
  /// <summary>
  /// Минимально допутимая позиция по Y для падения пакетов
  /// </summary>
  private float downY;
  /// <summary>
  /// Минимально и максимально допутимые позиции по Y для падения пакетов
  /// </summary>
  private Vector2 topMinMaxY;

  /// <summary>
  /// Passed to every MoveObject.InitMove call as its xImpuls argument so all elements share one
  /// fly-in impulse.
  /// </summary>
  private const float IMPULS = 30f;

  /// <summary>
  /// Button on GetFreePacketBtn, looked up in Start; SetVideoAdsEnable needs Start to have run
  /// first.
  /// </summary>
  private Button freePacketBtn;

  [SerializeField]
  private Button BtnEnterStickerCodeBtn;

  #region State
  /// <summary>
  /// Состояние движения FreeStickersAfterTime
  /// </summary>
  private bool moveFreeStickersAfterTime;
  /// <summary>
  /// Состояние движения GetFreePacketBtn
  /// </summary>
  private bool moveGetFreePacketBtn;
  /// <summary>
  /// Состояние движения GetBuyPacketBtn
  /// </summary>
  private bool moveGetBuyPacketBtn;
  /// <summary>
  /// Состояние движения MoreGamesBtn
  /// </summary>
  private bool moveMoreGamesBtn;
  #endregion
  /// <summary>
  /// Является ли сейчас активной вкладка
  /// </summary>
  private bool isActive;


  /// <summary>
  /// Обновить статусы наклеек и убрать не активные элементы
  /// </summary>
  private void UpdateStateButtons()
  {
    // True when any packet type has a positive count; the four menu buttons are then hidden and
    // the packets are shown instead.
    bool existsPack = GameData.Instance.CountFreePackets > 0 || GameData.Instance.CountCommonPackets > 0
      || GameData.Instance.CountUncommonPackets > 0 || GameData.Instance.CountRarePackets > 0;

    // A flag is true only on a hidden-to-shown change, so a button that is already visible does
    // not replay its flight on a normal pass.
    moveFreeStickersAfterTime = !FreeStickersAfterTime.gameObject.activeSelf && !existsPack;
    moveGetFreePacketBtn = !GetFreePacketBtn.gameObject.activeSelf && !existsPack;
    moveGetBuyPacketBtn = !GetBuyPacketBtn.gameObject.activeSelf && !existsPack;
    moveMoreGamesBtn = !MoreGamesBtn.gameObject.activeSelf && !existsPack;

    FreeStickersAfterTime.gameObject.SetActive(!existsPack);
    GetFreePacketBtn.gameObject.SetActive(!existsPack);
    GetBuyPacketBtn.gameObject.SetActive(!existsPack);
    MoreGamesBtn.gameObject.SetActive(!existsPack);

    // Runs to the larger of the count and the list size so that surplus icons get hidden. For
    // example, with a count of 3 and one icon, clones at 1 and 2 are made and all three are shown.
    // With a count of 0 and three icons, all three are hidden and their flags are false.
    for (int i = 0; i < Mathf.Max(GameData.Instance.CountFreePackets, FreePackets.Count); i++)
    {
      if (i >= FreePackets.Count)
      {
        // Instantiate copies the template, including its active state, so the clone starts
        // hidden and the move flag below sees it appear.
        FreePackets.Add(Instantiate(FreePacket));
        // Passing false keeps the template's local layout under the same parent instead of
        // preserving the clone's world position.
        FreePackets[i].transform.SetParent(FreePacket.transform.parent, false);
        FreePackets[i].gameObject.SetActive(false);
        moveFreePackets.Add(false);
      }

      moveFreePackets[i] = !FreePackets[i].gameObject.activeSelf && i < GameData.Instance.CountFreePackets;
      FreePackets[i].gameObject.SetActive(i < GameData.Instance.CountFreePackets);
    }

    for (int i = 0; i < Mathf.Max(GameData.Instance.CountCommonPackets, CommonPackets.Count); i++)
    {
      if (i >= CommonPackets.Count)
      {
        CommonPackets.Add(Instantiate(CommonPacket));
        CommonPackets[i].transform.SetParent(CommonPacket.transform.parent, false);
        CommonPackets[i].gameObject.SetActive(false);
        moveCommonPackets.Add(false);
      }

      moveCommonPackets[i] = !CommonPackets[i].gameObject.activeSelf && i < GameData.Instance.CountCommonPackets;
      CommonPackets[i].gameObject.SetActive(i < GameData.Instance.CountCommonPackets);
    }

    for (int i = 0; i < Mathf.Max(GameData.Instance.CountUncommonPackets, UncommonPackets.Count); i++)
    {
      if (i >= UncommonPackets.Count)
      {
        UncommonPackets.Add(Instantiate(UncommonPacket));
        UncommonPackets[i].transform.SetParent(UncommonPacket.transform.parent, false);
        UncommonPackets[i].gameObject.SetActive(false);
        moveUncommonPackets.Add(false);
      }

      moveUncommonPackets[i] = !UncommonPackets[i].gameObject.activeSelf && i < GameData.Instance.CountUncommonPackets;
      UncommonPackets[i].gameObject.SetActive(i < GameData.Instance.CountUncommonPackets);
    }

    for (int i = 0; i < Mathf.Max(GameData.Instance.CountRarePackets, RarePackets.Count); i++)
    {
      if (i >= RarePackets.Count)
      {
        RarePackets.Add(Instantiate(RarePacket));
        RarePackets[i].transform.SetParent(RarePacket.transform.parent, false);
        RarePackets[i].gameObject.SetActive(false);
        moveRarePackets.Add(false);
      }

      moveRarePackets[i] = !RarePackets[i].gameObject.activeSelf && i < GameData.Instance.CountRarePackets;
      RarePackets[i].gameObject.SetActive(i < GameData.Instance.CountRarePackets);
    }

    // When no free packets are left and no timer is pending (-1), GameData starts the countdown to
    // the next free stickers.
    if (GameData.Instance.CountFreePackets <= 0 && GameData.Instance.NextTimeFreeStickers == -1)
    {
      GameData.Instance.SetTimeForNextFreeStickers();
    }

    // Each refresh also re-reads ad readiness so the free-packet button matches the current state.
    SetVideoAdsEnable(UnityAdsHandler.Instance.IsReadyRewardedKidoz());
  }
  /// <summary>
  /// Состояние доступности видео рекламы
  /// </summary>
  public void SetVideoAdsEnable(bool enable)
  {
    // Clickable only when ad views remain and a rewarded video is ready; otherwise the
    // NotAvailable overlay is shown.
    freePacketBtn.interactable = GameData.Instance.CountShowAdsVideo > 0 && enable;
    NotAvailable.SetActive(!freePacketBtn.interactable);
  }
  /// <summary>
  /// Первая инициализация позиций кнопок и состояний
  /// </summary>
  private void Start()
  {
    // Templates become index 0 with a false flag so the packet and flag lists start aligned.
    FreePackets.Add(FreePacket);
    CommonPackets.Add(CommonPacket);
    UncommonPackets.Add(UncommonPacket);
    RarePackets.Add(RarePacket);

    moveFreePackets.Add(false);
    moveCommonPackets.Add(false);
    moveUncommonPackets.Add(false);
    moveRarePackets.Add(false);

    freePacketBtn = GetFreePacketBtn.GetComponent<Button>();

    posEnterStickerBtn = EnterStickerCodeBtn.transform.position;
    startEnterStickerBtn = posEnterStickerBtn;

    posFreeStickersAfterTime = FreeStickersAfterTime.transform.position;
    startFreeStickersAfterTime = posFreeStickersAfterTime;

    posGetFreePacketBtn = GetFreePacketBtn.transform.position;
    startGetFreePacketBtn = posGetFreePacketBtn;

    posGetBuyPacketBtn = GetBuyPacketBtn.transform.position;
    startGetBuyPacketBtn = posGetBuyPacketBtn;

    posMoreGamesBtn = MoreGamesBtn.transform.position;
    startMoreGamesBtn = posMoreGamesBtn;

    startFreePacket = FreePacket.transform.position;
    startRarePacket = RarePacket.transform.position;

    // The chained assignment first lowers startEnterStickerBtn.y by 200 and then copies that value
    // to the other three. Their start y is therefore the lowered Enter y, not their own y minus
    // 200: with Enter at y 500, all four start at y 300.
    startGetBuyPacketBtn.y = startGetFreePacketBtn.y = startFreeStickersAfterTime.y = startEnterStickerBtn.y -= 200;
    startMoreGamesBtn.x -= 200;

    // Packet bounds: x runs from the FREE template to the RARE template, the floor is the FREE
    // template's y, and the vertical range comes from the two marker points.
    minMaxX = new Vector2(startFreePacket.x, startRarePacket.x);
    downY = startFreePacket.y;

    topMinMaxY = new Vector2(PointTopMin.transform.position.y, PointTopMax.transform.position.y);
  }
  /// <summary>
  /// Метод запускающий пролёт кнопок
  /// </summary>
  public void InitMove(bool forceInit = false)
  {
    // StartCoroutine cannot run on an inactive object, so calls made while the tab is hidden are
    // skipped and nothing animates.
    if (gameObject.activeInHierarchy)
      StartCoroutine(CoroutineInitMove(forceInit));
  }

  private IEnumerator CoroutineInitMove(bool forceInit = false)
  {
    // If a pass is already running, this one waits until it ends. It then drops forceInit, so it
    // animates only elements that have newly appeared.
    if (isActive)
    {
      while (isActive)
        yield return null;
      forceInit = false;
    }

    isActive = true;

    // Must run before the launches, because it sets both visibility and the move flags checked
    // below.
    UpdateStateButtons();

    // Each element launched adds WaitNextButton to this delay. With the defaults, the launches
    // fall at 0.2, 0.3, 0.4 seconds and so on.
    float waitNext = WaitFirstButton;

    // The code-entry button is launched whenever it is active, without a move flag or forceInit
    // check.
    if (EnterStickerCodeBtn.gameObject.activeInHierarchy)
    {
      EnterStickerCodeBtn.InitMove(startEnterStickerBtn, posEnterStickerBtn, TimeMove, waitNext, 
        0, true, xImpuls: IMPULS);
      StartCoroutine(CoroutineSound(waitNext));
      waitNext += WaitNextButton;
    }

    if (FreeStickersAfterTime.gameObject.activeInHierarchy)
      if (forceInit || moveFreeStickersAfterTime)
      {
        FreeStickersAfterTime.InitMove(startFreeStickersAfterTime, posFreeStickersAfterTime, TimeMove, waitNext, 
          0, true, xImpuls: IMPULS);
        StartCoroutine(CoroutineSound(waitNext));
        waitNext += WaitNextButton;
      }

    if (GetFreePacketBtn.gameObject.activeInHierarchy)
      if (forceInit || moveGetFreePacketBtn)
      {
        GetFreePacketBtn.InitMove(startGetFreePacketBtn, posGetFreePacketBtn, TimeMove, waitNext,
          0, true, xImpuls: IMPULS);
        StartCoroutine(CoroutineSound(waitNext));
        waitNext += WaitNextButton;
      }

    if (GetBuyPacketBtn.gameObject.activeInHierarchy)
      if (forceInit || moveGetBuyPacketBtn)
      {
        GetBuyPacketBtn.InitMove(startGetBuyPacketBtn, posGetBuyPacketBtn, TimeMove, waitNext,
          0, true, xImpuls: IMPULS);
        StartCoroutine(CoroutineSound(waitNext));
        waitNext += WaitNextButton;
      }

    if (MoreGamesBtn.gameObject.activeInHierarchy)
      if (forceInit || moveMoreGamesBtn)
      {
        // This call differs from the others: it passes -1800 in place of 0 and gives the impulse
        // and a trailing 0 positionally.
        MoreGamesBtn.InitMove(startMoreGamesBtn, posMoreGamesBtn, TimeMove, waitNext,
          -1800, true, IMPULS, 0);
        StartCoroutine(CoroutineSound(waitNext));
        waitNext += WaitNextButton;
      }
    #region Packs
    // i advances only for active packets. UpdateStateButtons activates a prefix of each list, so i
    // still matches the item's index when flags are read.
    int i = 0;
    foreach (var item in FreePackets)
    {
      if (item.gameObject.activeInHierarchy)
      {
        if (forceInit || moveFreePackets[i++])
        {
          Vector3 start;
          Vector3 end;

          GenerateStartEndPositionForPackets(out start, out end);

          // Tilts the packet by 90 degrees minus the angle between its start and end vectors,
          // measured from the origin.
          Vector3 angle = item.transform.localEulerAngles;
          angle.z = 90 - Vector3.Angle(end, start);
          item.transform.localEulerAngles = angle;

          item.InitMove(start, end, TimeMove, waitNext, 0, true, xImpuls: IMPULS);
          StartCoroutine(CoroutineSound(waitNext));
          waitNext += WaitNextButton;
        }
      }
    }

    i = 0;
    foreach (var item in CommonPackets)
    {
      if (item.gameObject.activeInHierarchy)
      {
        if (forceInit || moveCommonPackets[i++])
        {
          Vector3 start;
          Vector3 end;

          GenerateStartEndPositionForPackets(out start, out end);

          Vector3 angle = item.transform.localEulerAngles;
          angle.z = 90 - Vector3.Angle(end, start);
          item.transform.localEulerAngles = angle;

          item.InitMove(start, end, TimeMove, waitNext, 0, true, xImpuls: IMPULS);
          StartCoroutine(CoroutineSound(waitNext));
          waitNext += WaitNextButton;
        }
      }
    }

    i = 0;
    foreach (var item in UncommonPackets)
    {
      if (item.gameObject.activeInHierarchy)
      {
        if (forceInit || moveUncommonPackets[i++])
        {
          Vector3 start;
          Vector3 end;

          GenerateStartEndPositionForPackets(out start, out end);

          Vector3 angle = item.transform.localEulerAngles;
          angle.z = 90 - Vector3.Angle(end, start);
          item.transform.localEulerAngles = angle;

          item.InitMove(start, end, TimeMove, waitNext, 0, true, xImpuls: IMPULS);
          StartCoroutine(CoroutineSound(waitNext));
          waitNext += WaitNextButton;
        }
      }
    }

    i = 0;
    foreach (var item in RarePackets)
    {
      if (item.gameObject.activeInHierarchy)
      {
        if (forceInit || moveRarePackets[i++])
        {
          Vector3 start;
          Vector3 end;

          GenerateStartEndPositionForPackets(out start, out end);

          Vector3 angle = item.transform.localEulerAngles;
          angle.z = 90 - Vector3.Angle(end, start);
          item.transform.localEulerAngles = angle;

          item.InitMove(start, end, TimeMove, waitNext, 0, true, xImpuls: IMPULS);
          StartCoroutine(CoroutineSound(waitNext));
          waitNext += WaitNextButton;
        }
      }
    }
    #endregion
    // Cleared once every launch has been scheduled. The flights and sounds continue on their own,
    // so a waiting pass can then proceed.
    isActive = false;
  }

  /// <summary>
  /// Waits the same delay as its element's launch so the sound lines up with the start of the
  /// flight.
  /// </summary>
  private IEnumerator CoroutineSound(float wait)
  {
    yield return new WaitForSeconds(wait);
    SoundManager.Instance.PlayFlySingleSticker();
  }

  public void EnableElmetsWithInternet(bool isEnable)
  {
    // Only the code-entry button depends on connectivity; the rest of the tab ignores this flag.
    BtnEnterStickerCodeBtn.interactable = isEnable;
  }
}
