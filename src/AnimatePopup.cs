/*
 * Plays an open and close animation for a popup: a shadow image fades its alpha, and a popup
 * transform scales past its final size and then settles back. Three coroutines run in sequence
 * because they share the public active flag as a simple lock: each waits while active is true,
 * sets it for its own run, and clears it at the end. ActivatePopup and DisablePopup start all the
 * steps in the same frame and use start delays to order them. Enabling the object runs the open
 * animation, and DisablePopup deactivates the object once the close animation's total time has
 * passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using Parse;

public class AnimatePopup : MonoBehaviour 
{
	[SerializeField]
	private Image Shadow;

	[SerializeField]
	private Transform Popup;

	[SerializeField]
	private float StartScalePopup = 0.2f;

	[SerializeField]
	private float EndScalePopup = 1f;

	[SerializeField]
	private float TimeForAnimatePopup = 0.2f;

	[SerializeField]
	private Interpolate.EaseType curveOfScale;

	[SerializeField]
	private float EndAlphaShadow = 0.5f;

	[SerializeField]
	private float TimeForAnimateShadow = 0.2f;

	[SerializeField]
	private Interpolate.EaseType curveOfAlpha;

	[SerializeField]
	private float StartAlphaShadow;

	/// <summary>
	/// True while one of the animation coroutines is running. Other coroutines wait on it, and
	/// OnDisable clears it.
	/// </summary>
	public bool active;

	/// <summary>
	/// The overshoot scale and its duration, each set to 110% of the base value in Awake. For
	/// example, an end scale of 1 and a time of 0.2 give 1.1 and 0.22.
	/// </summary>
	private float scaleImpuls;
	private float timeImpuls;

	private Action callBack;

	void Awake()
	{
		scaleImpuls = EndScalePopup * 1.1f;
		timeImpuls = TimeForAnimatePopup * 1.1f;
	}

	/// <summary>
	/// Waits out the delay and then any running animation. It hides the popup and eases the shadow
	/// alpha from start to end over TimeForAnimateShadow.
	/// </summary>
	IEnumerator ChangeAlpha(float start, float end, float waitTime = 0f)
	{
		if (waitTime > 0f)
			yield return new WaitForSeconds (waitTime);

		while (active)
		{
			yield return new WaitForFixedUpdate();
		}

		active = true;

		if (Popup)
			Popup.gameObject.SetActive (false);

		float time = 0f;
		float distance = end - start;

		Color cColor = Shadow.color;
		cColor.a = start;

		do 
		{
			time += Time.deltaTime;
			cColor.a = Interpolate.Ease (curveOfAlpha)(start, distance, time, TimeForAnimateShadow);
			Shadow.color = cColor;

			// The ease is applied once more after time passes the duration, and the alpha is then
			// snapped to end, so the final value is exact whatever the last frame's step was.
			if (time > TimeForAnimateShadow)
				break;
			
			yield return null;
		} while (true);	

		cColor.a = end;
		Shadow.color = cColor;

		active = false;
	}

	/// <summary>
	/// Waits for the lock like ChangeAlpha, then shows the popup and scales it evenly on all axes
	/// from start to end over timeAnimation.
	/// </summary>
	IEnumerator ChangeScale(float start, float end, float timeAnimation, float waitTime = 0f)
	{
		if (waitTime > 0f)
			yield return new WaitForSeconds (waitTime);
		
		while (active)
		{
			yield return null;
		}
		
		active = true;

		Popup.gameObject.SetActive (true);

		float time = 0f;
		float distance = end - start;

		Vector3 cScale = new Vector3 (start, start, start);

		Popup.localScale = cScale;

		do 
		{
			time += Time.deltaTime;
			cScale.x = cScale.y = cScale.z = Interpolate.Ease (curveOfScale) (start, distance, time, timeAnimation);
			Popup.localScale = cScale;

			if (time > timeAnimation)
				break;

			yield return null;
		} while (true);	

		// Snaps to the exact end scale, because the last eased frame can overshoot the duration.
		cScale.x = cScale.y = cScale.z = end;
		Popup.localScale = cScale;

		active = false;
	}

	/// <summary>
	/// Runs after the whole close sequence, so the object is deactivated only after the shrink and
	/// the fade have played. The stored callback runs after that.
	/// </summary>
	IEnumerator CoroutineDisablePopup()
	{
		yield return new WaitForSeconds (TimeAnimationWithImpuls);
		gameObject.SetActive (false);
		if (callBack != null)
			callBack ();
	}

	void OnEnable()
	{
		ActivatePopup ();
	}

	void OnDisable()
	{
		// Unity stops this object's coroutines on deactivation, so without this reset a
		// half-finished animation would leave the lock held and the next open would wait forever.
		active = false;
	}

	public float TimeAnimation
	{
		get
		{
			return TimeForAnimatePopup + TimeForAnimateShadow;
		}
	}

	public float TimeAnimationWithImpuls
	{
		get
		{
			// Adds the overshoot time to both base times. With the default values this is 0.2 +
			// 0.2 + 0.22 = 0.62 seconds.
			return TimeAnimation + timeImpuls;
		}
	}

	/// <summary>
	/// The fade starts with no delay, so it takes the lock first. The first scale step then waits
	/// for it and grows to the overshoot. The second scale step is delayed by TimeAnimation and
	/// settles back to the end scale.
	/// </summary>
	public void ActivatePopup()
	{
		StartCoroutine (ChangeAlpha(StartAlphaShadow, EndAlphaShadow));
		if (Popup) 
		{
			StartCoroutine (ChangeScale(StartScalePopup, scaleImpuls, TimeForAnimatePopup));
			StartCoroutine (ChangeScale(scaleImpuls, EndScalePopup, timeImpuls, TimeAnimation));
		}
	}

	public void DisablePopup(Action callBack = null)
	{
		this.callBack = callBack;
		// An inactive object cannot run coroutines, so the callback is called at once instead.
		if(!gameObject.activeInHierarchy)
		{
			if(callBack != null)
				callBack();
			return;
		}

		if (Popup)
		{
			// The close runs in the reverse order: a growth to the overshoot, a shrink to the
			// start scale after timeImpuls, then the shadow fade after both scale times.
			StartCoroutine (ChangeScale(EndScalePopup , scaleImpuls , timeImpuls));						
			StartCoroutine (ChangeScale(scaleImpuls, StartScalePopup, TimeForAnimatePopup, timeImpuls));
		}	
		StartCoroutine (ChangeAlpha(EndAlphaShadow, StartAlphaShadow, TimeForAnimatePopup + timeImpuls));

		StartCoroutine(CoroutineDisablePopup());
		return;
	}
}
