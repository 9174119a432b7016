/*
 * A banner popup whose button opens the cross-promo screen. Reset makes the banner image
 * transparent and hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIPopUpBanner : UIPopup
	{
		public UIBannerCrossPromo bannerBtn;

		void Start()
		{
			this.bannerBtn.OnClick += this.HandleClick;
		}

		public void Reset()
		{
			bannerBtn.imgBanner.color = new Color(1f, 1f, 1f, 0f);
			this.Hide();
		}

		public new void Show()
		{
		}

		void HandleClick()
		{
			UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.CrossPromo);
		}
	}
}
