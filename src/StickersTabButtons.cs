/*
 * Keeps three tab buttons (all, stick, sell) in step with GameManager: the selected tab is the one
 * made non-interactable, and a click changes that state only when the matching GameManager call
 * returns true.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StickersTabButtons : MonoBehaviour
{
	[SerializeField]
	private Button AllButton;
	[SerializeField]
	private Button StickButton;
	[SerializeField]
	private Button SellButton;

	[SerializeField]
	private GameObject SellButtonDisabled;
	[SerializeField]
	private GameObject StickButtonDisabled;

	[SerializeField]
	private GameObject StickButtonFlag;
	[SerializeField]
	private GameObject SellButtonFlag;

	public void SetDefaultState()
	{
		// Sell is unavailable when nothing can be sold or the daily sale limit was reached today,
		// the same test StickerInfo uses; the real button is then swapped for its disabled
		// counterpart.
		bool isSellDisabled = !GameManager.Instance.IsHaveForSell || ( GameData.Instance.CountSales >= GameSettings.Instance.CountSalesInDay && GameData.Instance.DateSales >= DateTime.Now.Date );
		SellButtonDisabled.SetActive( isSellDisabled );
		SellButton.gameObject.SetActive( !isSellDisabled );
		StickButtonDisabled.SetActive( !GameManager.Instance.IsHaveForStick );
		StickButton.gameObject.SetActive( GameManager.Instance.IsHaveForStick );
		OnClickAllButton();
		StickButtonFlag.SetActive(true);
		SellButtonFlag.SetActive(true);
	}

	public void SetStateAfterSendSticker()
	{
		StickButtonDisabled.SetActive(!GameManager.Instance.IsHaveForStick);
		StickButton.gameObject.SetActive(GameManager.Instance.IsHaveForStick);
	}

	public void SetSelectedAllButton()
	{
		AllButton.interactable = false;
	}

	public void HideStickButtonFlag()
	{
		StickButtonFlag.SetActive(false);
	}

	public void HideSellButtonFlag()
	{
		SellButtonFlag.SetActive( false );
	}

	public void OnClickAllButton()
	{
		if (GameManager.Instance.AllButtonClick())
		{
			AllButton.interactable = false;
			StickButton.interactable = true;
			// Sell stays non-interactable when there is nothing to sell, so non-interactable alone
			// does not mean selected.
			SellButton.interactable = true && GameManager.Instance.IsHaveForSell;
		}
	}

	public void OnClickStickButton()
	{
		if (GameManager.Instance.StickButtonClick())
		{
			AllButton.interactable = true;
			StickButton.interactable = false;
			SellButton.interactable = true && GameManager.Instance.IsHaveForSell;
		}
	}

	public void OnClickSellButton()
	{
		if (GameManager.Instance.SellButtonClick())
		{
			AllButton.interactable = true;
			StickButton.interactable = true;
			SellButton.interactable = false;
		}
	}

	public bool IsActiveAll { get { return !AllButton.interactable; } }

	public bool IsActiveStick { get { return !StickButton.interactable; } }

	/// <summary>
	/// For that reason Sell counts as selected only when neither of the other tabs is.
	/// </summary>
	public bool IsActiveSell { get { return !SellButton.interactable && !IsActiveAll && !IsActiveStick; } }
}
