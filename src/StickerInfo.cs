/*
 * Fills a sticker detail panel from the values passed to Init and slides its action buttons in and
 * out with MoveObject components. On the first enable it records each button's laid-out position
 * as its shown point and an offset copy as its hidden point, both converted to world space, and
 * each enable then slides the visible buttons in. Init also decides whether selling is allowed and
 * stores the counts and texts that the sell confirmation and the final sell call reuse, so Init
 * has to run before OnClickSell.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class StickerInfo : MonoBehaviour
{
	[SerializeField]
	private Text Number;
	[SerializeField]
	private Text NameSticker;
	[SerializeField]
	private Text OtherInfo;
	[SerializeField]
	private Image ImageCategorie;
	[SerializeField]
	private Text NameCategorie;
	[SerializeField]
	private GameObject TypeCommon;
	[SerializeField]
	private GameObject TypeUncommon;
	[SerializeField]
	private GameObject TypeRare;

	[SerializeField]
	private GameObject ButtonStick;
	[SerializeField]
	private GameObject ButtonSendToFriend;
	[SerializeField]
	private GameObject ButtonAscFriend;
	[SerializeField]
	private GameObject ButtonSell;
	[SerializeField]
	private MenuButton MButtonSell;

	[SerializeField]
	private GameObject DownElements;
	[SerializeField]
	private GameObject TopElements;

	/// <summary>
	/// In OTHER_INFO, {0} is the glued count (0 or 1) and {1} the owned count; the sell texts take
	/// sticker count, packet count, type name and a plural suffix.
	/// </summary>
	private const string OTHER_INFO = "({0} glued, {1} left)";
	private const string SELL_TEXT_BTN = "Sell {0} for\r\n{1} Packet";
	private const string SELL_TEXT_MSG = "Do you really want to trade\r\n{0} Stickers for {1} {2} Packet{3}?";
	private const string SELL_TEXT_MSG2 = "You received {0} {1} Packet";

	/// <summary>
	/// Hidden-point offsets: the stick button leaves sideways along x, the other buttons drop along
	/// y.
	/// </summary>
	private const float MOVE_BUTTON_X = 500f;
	private const float MOVE_BUTTON_Y = -370f;
	private const float OFFSET_NEXT = 0.1f;

	private MoveObject moButtonStick;
	private MoveObject moButtonSendToFriend;
	private MoveObject moButtonAscFriend;
	private MoveObject moButtonSell;

	private Vector3 startButtonStick;
	private Vector3 startButtonSendToFriend;

	private Vector3 endButtonStick;
	private Vector3 endButtonSendToFriend;

	private Vector3 startButtonAscFriend;
	private Vector3 startButtonSell;

	private Vector3 endButtonAscFriend;
	private Vector3 endButtonSell;

	private int countPacket = 0;
	private int countStickers = 0;
	private string messageForSell = null;
	private string messageForSell2 = null;
	private Google2u.TypeStickers.rowIds typeSticker;

	private bool isInit = false;

	void OnEnable()
	{
		// Positions are captured only once, so they reflect the layout at the first enable.
		if (!isInit)
		{
			moButtonStick = ButtonStick.GetComponent<MoveObject>();
			moButtonSendToFriend = ButtonSendToFriend.GetComponent<MoveObject>();
			moButtonAscFriend = ButtonAscFriend.GetComponent<MoveObject>();
			moButtonSell = ButtonSell.GetComponent<MoveObject>();

			endButtonStick = startButtonStick = ButtonStick.transform.localPosition;
			endButtonSendToFriend = startButtonSendToFriend = ButtonSendToFriend.transform.localPosition;
			endButtonAscFriend = startButtonAscFriend = ButtonAscFriend.transform.localPosition;
			endButtonSell = startButtonSell = ButtonSell.transform.localPosition;

			// The recorded layout positions stay as the shown points, and these shifted copies
			// become the hidden points.
			endButtonStick.x += MOVE_BUTTON_X;
			endButtonSendToFriend.y += MOVE_BUTTON_Y;
			endButtonAscFriend.y += MOVE_BUTTON_Y;
			endButtonSell.y += MOVE_BUTTON_Y;

			startButtonStick = transform.TransformPoint(startButtonStick);
			endButtonStick = transform.TransformPoint(endButtonStick);
			startButtonSendToFriend = transform.TransformPoint(startButtonSendToFriend);
			endButtonSendToFriend = transform.TransformPoint(endButtonSendToFriend);
			startButtonAscFriend = transform.TransformPoint(startButtonAscFriend);
			endButtonAscFriend = transform.TransformPoint(endButtonAscFriend);
			startButtonSell = transform.TransformPoint(startButtonSell);
			endButtonSell = transform.TransformPoint(endButtonSell);

			isInit = true;
		}
		ShowButtons();
	}

	private bool IsActiveSell(int count, string type)
	{
		// Daily limit: once the sale count reaches the per-day maximum and the last sale date is
		// today or later, selling is blocked. This early return leaves the button title and stored
		// messages from the previous call as they were.
		if (GameData.Instance.CountSales >= GameSettings.Instance.CountSalesInDay)
		{
			if (GameData.Instance.DateSales >= DateTime.Now.Date)
			{
				return false;
			}
		}

		bool isActive = false;
		// One packet per sale, so the sticker count equals the type's threshold and the plural
		// suffix is empty.
		countPacket = 1;
		countStickers = 0;

		if (type.Equals(GameManager.TYPE_COMMON) && count >= GameManager.COUNT_COMMON_FOR_SELL)
		{
			isActive = true;
			countStickers = GameManager.COUNT_COMMON_FOR_SELL * countPacket;
			messageForSell = string.Format(SELL_TEXT_MSG, countStickers, countPacket, "Common", countPacket > 1 ? "s" : string.Empty );
			// With countPacket 1 the article is "a", giving for example "You received a Common
			// Packet".
			messageForSell2 = string.Format(SELL_TEXT_MSG2, countPacket < 2 ? "a" : countPacket.ToString(), "Common", countPacket > 1 ? "s" : string.Empty);
		}
		else if (type.Equals(GameManager.TYPE_UNCOMMON) && count >= GameManager.COUNT_UNCOMMON_FOR_SELL)
		{
			isActive = true;
			countStickers = GameManager.COUNT_UNCOMMON_FOR_SELL * countPacket;
			messageForSell = string.Format(SELL_TEXT_MSG, countStickers, countPacket, "Uncommon", countPacket > 1 ? "s" : string.Empty);
			messageForSell2 = string.Format(SELL_TEXT_MSG2, countPacket < 2 ? "a" : countPacket.ToString(), "Uncommon", countPacket > 1 ? "s" : string.Empty);
		}
		else if (type.Equals(GameManager.TYPE_RARE) && count >= GameManager.COUNT_RARE_FOR_SELL)
		{
			isActive = true;
			countStickers = GameManager.COUNT_RARE_FOR_SELL * countPacket;
			messageForSell = string.Format(SELL_TEXT_MSG, countStickers, countPacket, "Rare", countPacket > 1 ? "s" : string.Empty);
			messageForSell2 = string.Format(SELL_TEXT_MSG2, countPacket < 2 ? "a" : countPacket.ToString(), "Rare", countPacket > 1 ? "s" : string.Empty);
		}

		// Set even when selling is not active, in which case countStickers is still 0 and the
		// title reads as selling zero stickers.
		MButtonSell.Title = string.Format(SELL_TEXT_BTN, countStickers, countPacket); // отображение при активации кнопки

		return isActive;
	}

	public void UpdateCountZero()
	{
		OtherInfo.text = string.Empty;
		ButtonSendToFriend.SetActive(false);
		ButtonSell.gameObject.SetActive(false);
	}

	public void Init(string number, string name, string categorie, Sprite categorieSprite, bool isStick, int count, string type)
	{
		// Any type string other than the common and uncommon constants maps to the rare id.
		if (type.Equals(GameManager.TYPE_COMMON))
			typeSticker = Google2u.TypeStickers.rowIds.Id_Common;
		else if (type.Equals(GameManager.TYPE_UNCOMMON))
			typeSticker = Google2u.TypeStickers.rowIds.Id_Uncommon;
		else
			typeSticker = Google2u.TypeStickers.rowIds.Id_Rare;

		Number.text = number;
		NameSticker.text = name;
		int isStickInt = isStick ? 1 : 0;
		// A count of -1 hides the glued/left line.
		OtherInfo.text = count != -1 ? string.Format(OTHER_INFO, isStickInt, count) : string.Empty;
		ImageCategorie.sprite = categorieSprite;
		TypeCommon.SetActive(type.Equals(GameManager.TYPE_COMMON));
		TypeUncommon.SetActive(type.Equals(GameManager.TYPE_UNCOMMON));
		TypeRare.SetActive(type.Equals(GameManager.TYPE_RARE));
		NameCategorie.text = categorie;
		
		// None of these three buttons appear on the friend page.
		ButtonStick.SetActive(isStickInt < 1 && GameManager.Instance.GetCurrentMainPage() != MainPageType.Friend);
		ButtonSendToFriend.SetActive(count > 0 && GameManager.Instance.GetCurrentMainPage() != MainPageType.Friend);
		// IsActiveSell is evaluated first, so the sell messages and counts are refreshed even on
		// the friend page, where the button stays hidden.
		ButtonSell.gameObject.SetActive(IsActiveSell(count, type) && GameManager.Instance.GetCurrentMainPage() != MainPageType.Friend);

		DownElements.SetActive(true);
		TopElements.SetActive(true);
	}

	public void HideInterface()
	{
		DownElements.SetActive(false);
		TopElements.SetActive(false);
	}

	public void ShowButtons()
	{
		float startOffset = 0f;
		// Only buttons left active by Init are animated, each moving from its hidden point to its
		// shown point over 0.2 s, all starting together.
		if (ButtonSendToFriend.activeInHierarchy)
		{
			moButtonSendToFriend.InitMove(endButtonSendToFriend, startButtonSendToFriend, 0.2f, startOffset,0f, false, 0f, 0f);
		}
		if (ButtonStick.activeInHierarchy)
		{
			moButtonStick.InitMove(endButtonStick, startButtonStick, 0.2f, startOffset,0f, false, 0f, 0f);
		}
		if (ButtonSell.gameObject.activeInHierarchy)
		{
			moButtonSell.InitMove(endButtonSell, startButtonSell, 0.2f, startOffset,0f, false, 0f, 0f);
		}
	}

	public void HideButtons()
	{
		float startOffset = 0f;
		// Reverse of ShowButtons: each active button moves from its shown point back to its hidden
		// point.
		if (ButtonStick.activeInHierarchy)
		{
			moButtonStick.InitMove(startButtonStick, endButtonStick, 0.2f, startOffset,0f, false, 0f, 0f);
		}
		if (ButtonSendToFriend.activeInHierarchy)
		{
			moButtonSendToFriend.InitMove(startButtonSendToFriend, endButtonSendToFriend, 0.2f, startOffset,0f, false, 0f, 0f);
		}
		if (ButtonSell.gameObject.activeInHierarchy)
		{
			moButtonSell.InitMove(startButtonSell, endButtonSell, 0.2f, startOffset,0f, false, 0f, 0f);
		}
	}

	public void OnClickSend()
	{
		GameManager.Instance.ShowSendStickerToGalleryPopupWnd();
	}

	public void OnClickAsk()
	{
	}

	private void OnClickOkSell()
	{
		// AddSellCount decides whether another sale is still allowed; the sell then uses the
		// counts and message stored by the last IsActiveSell call.
		if ( GameData.Instance.AddSellCount() )
			GameManager.Instance.SellStickersForPacket(GameManager.Instance.SelectedSticker.ID, countStickers, typeSticker, countPacket, messageForSell2);
		else
			GameManager.Instance.ShowSellingStickersClosedPopup(null);
	}

	public void OnClickSell()
	{
		// Asks for confirmation with the message built in IsActiveSell, passing OnClickOkSell as
		// the confirm callback.
		GameManager.Instance.ShowMessagePopupWithCancel("Sell Stickers", messageForSell, true, OnClickOkSell);
	}
}
