/*
 * A message popup that hides itself once its OK button's click animation completes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
	public class UIPopUpMessage : UIPopup
	{
		public UIClickable btnOk;

		void Start()
		{
			this.btnOk.OnClick += this.HandleClick;
		}

		void OnDestroy()
		{
			this.btnOk.OnClick -= this.HandleClick;
		}

		void HandleClick()
		{
			Hide();
		}
	}
}
