/*
 * Opens the cross-promo screen when clicked, subscribing in Start and unsubscribing in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIButtonCrossPromoInGame : UIClickable
	{
		private void Start()
		{
			OnClick += HandleClick;
		}
		
		private void OnDestroy()
		{
			OnClick -= HandleClick;
		}
		
		private void HandleClick()
		{
			UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.CrossPromo);
		}
	}
}
