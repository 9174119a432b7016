/*
 * Wires a button to open the cross-promo screen and starts it active only if the main canvas flag
 * is set. The subscription is made before hiding, so HandleShowButton can reactivate the button
 * later; OnDestroy removes the subscription.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalmera;

public class UIShowCrossPromoButton : MonoBehaviour {

	void Start ()
	{
		if (UICanvasMainScene.Instance != null)
		{
			UICanvasMainScene.Instance.OnShowInGameBtn += HandleShowButton;

			Button button = GetComponent<Button>();

			button.onClick.AddListener(() => {
				UICanvasMainScene.Instance.ShowScreen(UIScreen.Type.CrossPromo);
			});

			gameObject.SetActive(UICanvasMainScene.Instance.doNotDisableCrossPromoInGameButton);
		}
	}
	
	private void OnDestroy()
	{
		if (UICanvasMainScene.Instance != null)

		{
			UICanvasMainScene.Instance.OnShowInGameBtn -= HandleShowButton;
		}
	}
	
	private void HandleShowButton()
	{
		// Setting the shared flag makes buttons that start later begin active too.
		UICanvasMainScene.Instance.doNotDisableCrossPromoInGameButton = true;
		gameObject.SetActive(true);
	}
}
