/*
 * Two base MonoBehaviours, one for popups and one for full screens. Each is tagged with its own
 * Type enum and is shown or hidden only by toggling its GameObject's active state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIPopup : MonoBehaviour
	{
		public enum Type
		{
			Banner,
			Notification,
			Board,
			Message,
			Unavailable_Game,
		}

		public Type type;

		public bool Active
		{
			get
			{
				return gameObject.activeSelf;
			}
			set
			{
				gameObject.SetActive(value);
			}
		}
		
		/// <summary>
		/// Show is not virtual, so a subclass's new Show runs only when called through the subclass
		/// type.
		/// </summary>
		public void Show()
		{
			this.Active = true;
		}

		public void Hide()
		{
			this.Active = false;
		}
	}

	public class UIScreen : MonoBehaviour
	{
		public enum Type
		{
			CrossPromo,
			ParentalControl
		}

		public Type type;

		public bool Active
		{
			get
			{
				return gameObject.activeSelf;
			}
			set
			{
				gameObject.SetActive(value);
			}
		}
		
		public void Show()
		{
			this.Active = true;
		}

		public void Hide()
		{
			this.Active = false;
		}
	}
}
