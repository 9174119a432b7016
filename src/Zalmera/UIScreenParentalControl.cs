/*
 * Parental gate screen: showing it also shows the math board, which draws a new question, and the
 * close button hides the screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera{
	public class UIScreenParentalControl : UIScreen {

		public UIMathBoard mathBoard;
		public UIClickable btnClose;

		public UIScreenParentalControl(){
			
		}

		public void Reset(){
			Hide();
		}

		public void Show(){
			base.Show();
			mathBoard.Show();
		}

		private void Start()
		{
			btnClose.OnClick += HandleClick;
		}
		
		private void OnDestroy()
		{
			btnClose.OnClick -= HandleClick;
		}

		private void HandleClick()
		{
			Hide();
		}
	}
}
