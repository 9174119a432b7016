/*
 * Cross-promo screen holding two game grids and two top sections inside a scroll view. Show and
 * Reset forward to both bottom grids, and Close hides every icon in them before hiding the screen.
 * Each LateUpdate resizes the scroll container to fit its sections.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalmera;
namespace Zalmera
{
	public class UIScreenCrossPromo : UIScreen
	{
		public RectTransform scrollView;
		public RectTransform scrollViewContainer;
		
		public RectTransform topContentMT;
		public RectTransform topContentMLP;
		
		public UIScreenCrossPromoBottomContent bottomContentMT;
		public UIScreenCrossPromoBottomContent bottomContentMLP;
		
		private RectTransform _topContentMTTransform;
		private RectTransform _topContentMLPTransform;
		
		private RectTransform _bottomContentMTTransform;
		private RectTransform _bottomContentMLPTransform;
		
		private VerticalLayoutGroup _scrollViewContainerLayoutVerticalGroup;
		
		/// <summary>
		/// Cached lookups; GetComponent on an object that is itself a RectTransform returns that
		/// same transform.
		/// </summary>
		private RectTransform GetTopContentMTTransform
		{
			get
			{
				if (_topContentMTTransform == null)
				{
					_topContentMTTransform = topContentMT.GetComponent<RectTransform>();
				}
				
				return _topContentMTTransform;
			}
		}

		private RectTransform GetTopContentMLPTransform
		{
			get
			{
				if (_topContentMLPTransform == null)
				{
					_topContentMLPTransform = topContentMLP.GetComponent<RectTransform>();
				}
				return _topContentMLPTransform;
			}
		}

		private RectTransform GetBottomContentMTTransform
		{
			get
			{
				if (_bottomContentMTTransform == null)
				{
					_bottomContentMTTransform = bottomContentMT.GetComponent<RectTransform>();
				}
				
				return _bottomContentMTTransform;
			}
		}

		private RectTransform GetBottomContentMLPTransform
		{
			get
			{
				if (_bottomContentMLPTransform == null)
				{
					_bottomContentMLPTransform = bottomContentMLP.GetComponent<RectTransform>();
				}

				return _bottomContentMLPTransform;
			}
		}
		
		private VerticalLayoutGroup GetScrollViewContainerLayoutVerticalGroup
		{
			get
			{
				if (_scrollViewContainerLayoutVerticalGroup == null)
				{
					_scrollViewContainerLayoutVerticalGroup = scrollViewContainer.GetComponent<VerticalLayoutGroup>();
				}
				
				return _scrollViewContainerLayoutVerticalGroup;
			}
		}
		
		/// <summary>
		/// Sum of the four sections' heights, without spacing.
		/// </summary>
		private float GetContainerHeight
		{
			get
			{
				return GetTopContentMTTransform.sizeDelta.y + GetTopContentMLPTransform.sizeDelta.y + GetBottomContentMTTransform.sizeDelta.y + GetBottomContentMLPTransform.sizeDelta.y;
			}
		}
		
		public void Reset()
		{
			bottomContentMT.Reset();
			bottomContentMLP.Reset();

			Hide();
		}
		
		public void Show()
		{
			bottomContentMT.Show();
			bottomContentMLP.Show();
		}

		/// <summary>
		/// Finds icons by component, including inactive ones, and hides each before hiding the
		/// screen itself.
		/// </summary>
		public void Close()
		{
			UIIconCrossPromo[] mtPromoIconsList = bottomContentMT.GetComponentsInChildren<UIIconCrossPromo>(true);
			foreach (var promoIcon in mtPromoIconsList)
			{
				promoIcon.Hide();
			}

			UIIconCrossPromo[] mlpPromoIconsList = bottomContentMLP.GetComponentsInChildren<UIIconCrossPromo>(true);
			foreach (var promoIcon in mlpPromoIconsList)
			{
				promoIcon.Hide();
			}

			Hide();
		}

		/// <summary>
		/// Runs every frame after Update, so height changes made earlier in the frame are included.
		/// </summary>
		private void LateUpdate()
		{
			AdjustScrollViewContainerSize();
		}
		
		private void AdjustScrollViewContainerSize()
		{
			// Adds one spacing per child: sections 400, 400, 700 and 700 high with spacing 20 and
			// four children give 2200 + 80 = 2280.
			scrollViewContainer.sizeDelta = new Vector2(scrollViewContainer.sizeDelta.x, GetContainerHeight + GetScrollViewContainerLayoutVerticalGroup.spacing * scrollViewContainer.childCount);
		}
	}
}
