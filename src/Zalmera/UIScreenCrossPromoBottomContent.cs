/*
 * Fills one grid of cross-promo icons with the game list for its type and sizes the grid to fit.
 * Show takes the list from ParseManagerMT, sets the height from the row count, then hands game n
 * to icon n. IsReady reports whether any icon is still loading.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Zalmera
{
	public class UIScreenCrossPromoBottomContent : MonoBehaviour
	{
		public enum GameType
		{
			MY_TOWN,
			MY_LITTLE_PRINCESS,
		}
		
		public GameType type;
		
		private RectTransform _rectTransform;
		private GridLayoutGroup _gridLayout;
		
		/// <summary>
		/// False while any icon's loader is active; true for a grid with no icons.
		/// </summary>
		public bool IsReady
		{
			get
			{
				UIIconCrossPromo[] icons = transform.GetComponentsInChildren<UIIconCrossPromo>(true);
				foreach (var item in  icons)
				{
					if (item.loader.Active)
					{
						return false;
					}
				}
				return true;
			}
		}
		
		public RectTransform GetRectTransform
		{
			get
			{
				if (_rectTransform == null)
				{
					_rectTransform = GetComponent<RectTransform>();
				}
				
				return _rectTransform;
			}
		}
		
		public GridLayoutGroup GetGridLayout
		{
			get
			{
				if (_gridLayout == null)
				{
					_gridLayout = GetComponent<GridLayoutGroup>();
				}
				
				return _gridLayout;
			}
		}
		public void Show()
		{
			int startIndex = 0;
			
			List<CrossPromoGameItem> gameMetaData = new List<CrossPromoGameItem>();
			
			if (type == GameType.MY_TOWN)
			{
				gameMetaData = Singleton<ParseManagerMT>.instance.GetMTGamesList;
			}
			else if (type == GameType.MY_LITTLE_PRINCESS)
			{
				gameMetaData = Singleton<ParseManagerMT>.instance.GetMLPGamesList;
			}
			
			
			UIIconCrossPromo[] crossPromoButtons = GetComponentsInChildren<UIIconCrossPromo>(true);
			
			int nrButtons = crossPromoButtons.Length;
			
			// Rows are icons divided by columns, rounded up. With 3 columns, 6 icons give 2 rows
			// and 7 icons give 3 rows.
			int nrRows = (nrButtons + GetGridLayout.constraintCount - 1) / GetGridLayout.constraintCount;
			
			float icondimension = 350;
			// Each row takes 350 plus the vertical spacing: 3 rows with spacing 30 give 3*350 +
			// 3*30 = 1140.
			GetRectTransform.sizeDelta = new Vector2(GetRectTransform.sizeDelta.x, nrRows*icondimension + nrRows * GetGridLayout.spacing.y);
			
			for (int n = 0; n < nrButtons; ++n)
			{
				
				// Reads direct children by index, so the first nrButtons children must each carry
				// a UIIconCrossPromo.
				UIIconCrossPromo ImageButton = transform.GetChild(n).GetComponent<UIIconCrossPromo>();
				int it = n + startIndex;
				// Icons past the end of the list are left as they were.
				if (gameMetaData.Count > it)
				{
					ImageButton.Show(gameMetaData[it]);
				}
				
			}


		}

		public void Reset()
		{
			UIIconCrossPromo[] crossPromoButtons = GetComponentsInChildren<UIIconCrossPromo>(true);
			foreach (var crossPromoButton in crossPromoButtons)
			{
				crossPromoButton.Reset();
				crossPromoButton.CanBeUsed = true;
			}
		}
	}
}
