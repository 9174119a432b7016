using UnityEngine;

/// <summary>
/// Ask for sticker.
/// Show and hide for ASK friend button and ASK REWARD button;
/// </summary>
public class AskForSticker : MonoBehaviour 
{
	/// <summary>
	/// The ask button active.
	/// </summary>
	[SerializeField]
	GameObject AskButtonActive;
	/// <summary>
	/// The ask button.
	/// </summary>
	[SerializeField]
	GameObject AskButton;

	/// <summary>
	/// Sets the enable ask button.
	/// </summary>
	/// <param name="isEnable">If set to <c>true</c> is enable.</param>
	public void SetEnableAskButton(bool isEnable)
	{
		// Exactly one of the two buttons is shown: AskButtonActive when isEnable is true,
		// AskButton otherwise.
		AskButtonActive.SetActive(isEnable);
		AskButton.SetActive(!isEnable);
	}
}
