/*
 * Shows incoming sticker requests and gifts from friends one at a time and applies the player's
 * answer. Init flattens the two per-friend dictionaries into one queue of TradeInfo entries,
 * requests first; InitNext displays the next entry and advances the index, and the OK and No
 * coroutines act on the entry just shown, trim it from the source lists and lock the buttons for a
 * short pause. One pooled StickerController is reused for every entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using System;
using System.Collections.Generic;
using System.Collections;

// для хранения записей о том, что надо обработать
class TradeInfo
{
	/// <summary>
	/// One queued item: the friend id, sticker id, count, and whether it is a request or a gift.
	/// </summary>
	public TradeInfo( string fbId, string stickerId, int count, bool isRequest )
	{
		FbId = fbId;
		StickerId = stickerId;
		Count = count;
		IsRequest = isRequest;
	}

	public string FbId { get; private set; }

	public string StickerId { get; private set; }

	public int Count { get; private set; }
	// true - ask for, false - trade
	public bool IsRequest { get; private set; }
}

public class TradeStickers : MonoBehaviour
{
	// ЛЕВЫЙ ИГРОК
	[SerializeField]
	private FriendButton FriendBtn;
	// ПРАВЫЙ ИГРОК
	[SerializeField]
	private FriendButton MeBtn;
	[SerializeField]
	private Button OkBtn;
	[SerializeField]
	private Button NoBtn;

	[SerializeField]
	private Button CloseBtn;

	[SerializeField]
	private Text countMessages;

	[SerializeField]
	private Text currentMessages;

	[SerializeField]
	private GameObject DirectionFromMe;
	[SerializeField]
	private GameObject DirectionToMe;

	[SerializeField]
	private Transform PlaceForSticker;

	[SerializeField]
	private GameObject Thanks;
	[SerializeField]
	private GameObject Sorry;

	[SerializeField]
	private Animator animator;

	private int iCountMsg;
	private StickerController sticker;
	private int iCurrentMessage;

	// список со всеми записями - кажда запись - это стикер с количеством
	IList<TradeInfo> allMessages = new List<TradeInfo>();

	/// <summary>
	/// The dictionaries passed to Init are kept and trimmed in place as entries are answered.
	/// </summary>
	Dictionary<string, IList<object>> currentforTrade;
	Dictionary<string, IList<object>> currentforRequest;

	private const float WAIT_TIME = 1f; // время показа Спасибо/Извините
	private const string TEXT_ASK = "Asks for {0}x \"{1}\"!";
	private const string TEXT_TRAID = "Sends you {0}x \"{1}\"!";

	public void Init( Dictionary<string, IList<object>> forTrade, Dictionary<string, IList<object>> forRequest )
	{
		Sorry.SetActive(false);
		Thanks.SetActive(false);
		animator.Play("Default");

		OkBtn.interactable = CloseBtn.interactable = NoBtn.interactable = true;

		currentforTrade = forTrade;
		currentforRequest = forRequest;
		allMessages.Clear();

		iCountMsg = 0;
		iCurrentMessage = 0;

		foreach (var v in forRequest)
		{
			if ( v.Value != null )
				for ( int i = 0; i < v.Value.Count; i ++ )
				{
					// Request lists hold only sticker ids, so each becomes an entry with count 1.
					allMessages.Add( new TradeInfo ( v.Key, (string)v.Value[i], 1, true ) );
					iCountMsg ++;
				}
		}

		foreach (var v in forTrade)
		{
			if ( v.Value != null )
				for ( int i = 0; i < v.Value.Count; i += 2 )
				{ // value[i] - это ид стикера, value[i + 1] - это количество
					// Trade lists alternate id and count, e.g. ["A", 3, "B", 1] gives two entries;
					// the count arrives boxed as long, so it is unboxed to long before narrowing
					// to int.
					allMessages.Add( new TradeInfo ( v.Key, (string)v.Value[i], (int)((long)v.Value[i + 1]), false ) );
					iCountMsg ++;
				}
		}
		
		MeBtn.SetProgressF( GameManager.Instance.MyProgress );
		
		InitNext();
	}

	public void InitRequest()
	{
		NoBtn.transform.parent.gameObject.SetActive(true);
		DirectionFromMe.gameObject.SetActive(true);
		DirectionToMe.gameObject.SetActive(false);
	}

	public void InitTrade()
	{
		NoBtn.transform.parent.gameObject.SetActive(false);
		DirectionFromMe.gameObject.SetActive(false);
		DirectionToMe.gameObject.SetActive(true);
	}

	public void InitNext()
	{
		if ( iCurrentMessage < allMessages.Count )
		{
			// чтобы не было артефактов
			animator.Play("Default");
			Sorry.SetActive(false);
			Thanks.SetActive(false);

			// Shows how many remain after the one on screen: with 5 entries, showing index 0
			// displays 4.
			countMessages.text = (iCountMsg - iCurrentMessage - 1).ToString();

			if ( allMessages[iCurrentMessage].IsRequest )
			{
				InitRequest();
				currentMessages.text = string.Format( TEXT_ASK, allMessages[iCurrentMessage].Count, GameManager.Instance.GetStickerName( allMessages[iCurrentMessage].StickerId ) );
			}
			else
			{
				InitTrade();
				currentMessages.text = string.Format( TEXT_TRAID, allMessages[iCurrentMessage].Count, GameManager.Instance.GetStickerName( allMessages[iCurrentMessage].StickerId ) );
			}


			// стикер
			// создаем иконку
			Google2u.Stickers.rowIds stickerId = (Google2u.Stickers.rowIds)Enum.Parse(typeof(Google2u.Stickers.rowIds), allMessages[iCurrentMessage].StickerId );

			var stickerRow = Google2u.Stickers.Instance.GetRow(stickerId);

			// The controller is taken from the pool once; for later entries only its id and sprite
			// change.
			if (sticker == null)
			{
				sticker = Pool.Instance.GetStickerController();
				sticker.ID = stickerId;
				sticker.StickerImage.sprite = SpritePool.Instance.GetSprite(stickerRow._Resource);
				sticker.IsTemplate = false;
				sticker.IsCanDrag = false;
				sticker.IsFluctuation = false;
				sticker.IsShadow = false;
				sticker.transform.localScale = Vector3.one;
				sticker.transform.localRotation = Quaternion.Euler(Vector3.zero);
				sticker.gameObject.SetActive(true);

				// для галереи объекты не пересоздавать - уже есть
				sticker.isFriend = true;
			}
			else
			{
				sticker.ID = stickerId;
				sticker.StickerImage.sprite = SpritePool.Instance.GetSprite(stickerRow._Resource);
			}
			sticker.transform.SetParent(PlaceForSticker, false);

			GameManager.Instance.StrechFull( sticker.GetComponent<RectTransform>() );

			// Advancing here means iCurrentMessage - 1 is the entry on screen, which CoroutineOk
			// and RemoveFromList rely on.
			iCurrentMessage ++;
		}
	}

	IEnumerator CoroutineOk()
	{
		Thanks.SetActive(true);
		OkBtn.interactable = NoBtn.interactable = false;
		CloseBtn.interactable = false;
			
		int current = iCurrentMessage - 1;

		if ( allMessages[current].IsRequest )
		{
			animator.Play("SendSticker");
		}
		else
		{
			// Accepting a gift adds its stickers to the collection; accepting a request only plays
			// the send animation here.
			GameManager.Instance.AddNewSticker(sticker.ID, allMessages[current].Count );
			animator.Play("ReceiveSticker");
		}

		RemoveFromList();

		// Buttons stay locked for WAIT_TIME plus 0.1 s, 1.1 s in total.
		yield return new WaitForSeconds(WAIT_TIME + 0.1f);

		Thanks.SetActive(false);
		OkBtn.interactable = NoBtn.interactable = true;
		CloseBtn.interactable = true;
	}

	IEnumerator CoroutineNo()
	{
		Sorry.SetActive(true);
		CloseBtn.interactable = false;
		NoBtn.interactable = OkBtn.interactable = false;

		RemoveFromList();
		
		yield return new WaitForSeconds(WAIT_TIME + 0.1f);

		Sorry.SetActive(false);
		NoBtn.interactable = OkBtn.interactable = true;
		CloseBtn.interactable = true;
	}

	public void ClickOk()
	{
		StartCoroutine( CoroutineOk() );
	}

	public void ClickNo()
	{
		StartCoroutine( CoroutineNo() );
	}

	private void RemoveFromList()
	{
		int current = iCurrentMessage - 1;
		if ( allMessages[current].IsRequest )
		{
			// Removes from the front of the friend's list, which lines up because each friend's
			// entries were queued in list order and are answered in that order. A gift removes two
			// items, its id and its count.
			currentforRequest[allMessages[current].FbId].RemoveAt(0);
		}
		else
		{
			currentforTrade[allMessages[current].FbId].RemoveAt(0);
			currentforTrade[allMessages[current].FbId].RemoveAt(0);
		}
	}

	void OnDestry()
	{
		if (sticker != null)
				Pool.Instance.ReturnToPool( sticker, true );
	}
}
