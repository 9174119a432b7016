/*
 * Answer button: UIMathBoard sets its label and isCorrect, then reads isCorrect on click.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera{
	public class UITextButton : UIClickable {

		public Text txt;
		public bool isCorrect;
		
	}
}
