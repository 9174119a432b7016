/*
 * Shows the featured game from ParseManagerMT in both a banner and an icon; Reset hides the icon's
 * images and resets both.
 */
using UnityEngine;
using Zalmera;

namespace Zalmera
{
	public class UIScreenCrossPromoTopContent : MonoBehaviour
	{
		public UIBannerCrossPromo banner;
		public UIIconCrossPromo icon;
		private bool bannerWasVisible = false;
		
		public void Show()
		{
			CrossPromoGameItem gameMetaData = Singleton<ParseManagerMT>.instance.PromoGame;
			gameObject.SetActive(true);
			bannerWasVisible = true;
			banner.Show(gameMetaData);
			icon.Show(gameMetaData);
		}
		public void Hide()
		{
			gameObject.SetActive(false);
		}
		public void Reset()
		{
			icon.Visibility = false;
			banner.Reset();
			icon.Reset();
		}
	}
}
