/*
 * A clickable UI element that plays a short scale tween when clicked and ignores further clicks
 * until the tween ends. It then calls OnClick, OnClickWithType and OnClickThis, in that order.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;


namespace Zalmera
{
	public class UIClickable : UIObject, IPointerClickHandler
	{
		public enum Type
		{
			BigBannerInMenu,
			Icon,
			Button,
			SmallBanner,
			Answer,
			Ok,
		}

		public Action OnClick;
		public Action<Type> OnClickWithType;
		public Action<UIClickable> OnClickThis;
		
		public Type type;
		public float scale = 0.9f;
		bool _isClickable = true;
		public bool IsClickable
		{
			get
			{
				return _isClickable;
			}
		}

		private Vector3 pointerMouseDownPosition;

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!_isClickable)
				return;
			
			// Jumps to the absolute scale (0.9, 0.9, 1) and tweens back over 0.2 s of unscaled
			// time, then invokes OnCompleteAnimation.
			iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(scale, scale, 1f), "ignoretimescale", true, "time", 0.2f, "oncomplete", "OnCompleteAnimation"));
			_isClickable = false;
		}

		void OnCompleteAnimation()
		{
			_isClickable = true;
			
			if (OnClick != null)
			{
				OnClick();
			}
			if(OnClickWithType != null)
			{
				OnClickWithType(type);
			}
			if(OnClickThis != null)
			{
				OnClickThis(this);
			}
		}
	}
}
