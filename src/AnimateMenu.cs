/*
 * Slides a RectTransform between a hidden and a shown anchored position, either on demand along y
 * or, when startPosScaleAnimate is set, in an endless show-and-hide loop that also eases scale and
 * starts each time the object is enabled. Each tween is a coroutine that feeds elapsed time into
 * the chosen Interpolate curve every frame and then snaps to the exact end values. isToolBarShow
 * tracks the vertical target state, and isStartedPosWithScaleAnimate keeps the loop from being
 * started twice.
 */
using UnityEngine;

// класс для подъема снизу, опускания вниз меню а также для (по)увеличения и уменьшения меню
// то есть меню могут быть как персонажи из мульта UP, которые летят привязавшись к шарику,
// так и подняться с заднего плана, как я сейчас сделал чтобы было
public class AnimateMenu : MonoBehaviour
{
	/// <summary>
	/// Anchored 3D positions and local scales for the hidden and shown states; both tween styles
	/// read them.
	/// </summary>
	[SerializeField]
	private Vector3 HidePos;
	[SerializeField]
	private Vector3 ShowPos;
	[SerializeField]
	private Vector3 HideScale;
	[SerializeField]
	private Vector3 ShowScale;

	[SerializeField]
	private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;
	[SerializeField]
	private float TimeForCurrentTween = 0.5f;
	[SerializeField]
	private bool startPosScaleAnimate;
	/// <summary>
	/// Seconds the loop waits before each show-then-hide cycle.
	/// </summary>
	[SerializeField]
	private float offsetPosWithScaleAnimate = 7f;

	private RectTransform rt;
	private bool isToolBarShow = false;
	private bool isStartedPosWithScaleAnimate = false;

	public bool IsToolBarShow
	{
		get { return isToolBarShow; }
	}

	public float TimeAnimation{ get { return TimeForCurrentTween; } }

	void Awake()
	{
		rt = GetComponent<RectTransform>();
	}

	void OnEnable()
	{
		if ( startPosScaleAnimate )
			AnimatePosAndScale();
	}

	void OnDisable()
	{
		if ( isStartedPosWithScaleAnimate )
		{
			// Snapping to the hidden values and clearing the flag lets the next OnEnable start the
			// loop again from the hidden state.
			isStartedPosWithScaleAnimate= false;
			rt.anchoredPosition3D = HidePos;
			rt.localScale = HideScale;
		}
	}

	//плавное перемещение по у
	private System.Collections.IEnumerator ChangePos( bool isShow = true )
	{
		// Only y is eased; x and z stay as they are until the final snap sets the whole target
		// vector. At the default 0.5 s and about 60 fps this takes roughly 30 frames.
		Vector3 newPos = isShow ? ShowPos : HidePos;
		Vector3 curPos = rt.anchoredPosition3D;
		float time = 0;
		float startPos = curPos.y;
		float distance = newPos.y - curPos.y;
		do
		{
			time += Time.deltaTime;
			// The ease function takes start, total change, elapsed time and duration, so distance
			// is the signed change in y, not the target.
			curPos.y = Interpolate.Ease(curveOfAnimation)(startPos , distance, time, TimeForCurrentTween);
			rt.anchoredPosition3D = curPos;
			//конец вычислений

			if ( time <= TimeForCurrentTween )
			{
				yield return null;
			}
		}
		while (time <= TimeForCurrentTween);
		// Snap to the exact target, since the last eased frame is computed with time already past
		// the duration.
		rt.anchoredPosition3D = newPos;
	}

	//плавное перемещение по х с масштабом
	private System.Collections.IEnumerator ChangePosWithScale( Vector3 startPos, Vector3 endPos, Vector3 startScale, Vector3 endScale )
	{
		Vector3 curPos = startPos;
		Vector3 curScale = startScale;
		float time = 0;
		Vector3 distancePos = endPos - startPos;
		Vector3 distanceScale = endScale - startScale;
		do
		{
			time += Time.deltaTime;
			curPos.x = Interpolate.Ease(curveOfAnimation)(startPos.x , distancePos.x, time, TimeForCurrentTween);
			curPos.y = Interpolate.Ease(curveOfAnimation)(startPos.y , distancePos.y, time, TimeForCurrentTween);
			curScale.x = Interpolate.Ease(curveOfAnimation)(startScale.x , distanceScale.x, time, TimeForCurrentTween);
			curScale.y = Interpolate.Ease(curveOfAnimation)(startScale.y , distanceScale.y, time, TimeForCurrentTween);
			curScale.z = Interpolate.Ease(curveOfAnimation)(startScale.z , distanceScale.z, time, TimeForCurrentTween);

			rt.anchoredPosition3D = curPos;
			rt.localScale = curScale;
			//конец вычислений

			if ( time <= TimeForCurrentTween )
			{
				yield return null;
			}
		}
		while (time <= TimeForCurrentTween);
		rt.anchoredPosition3D = endPos;
		rt.localScale = endScale;
	}

	private System.Collections.IEnumerator CoroutineAnimatePosAndScale()
	{
		while (true)
		{
			// Each cycle waits, eases in over one tween duration, then eases out over another; the
			// waits match the tween length so the two ChangePosWithScale runs follow each other
			// rather than overlap.
			yield return new WaitForSeconds(offsetPosWithScaleAnimate);
			StartCoroutine( ChangePosWithScale(HidePos, ShowPos, HideScale, ShowScale));
			yield return new WaitForSeconds(TimeForCurrentTween);
			StartCoroutine( ChangePosWithScale(ShowPos, HidePos, ShowScale, HideScale));
			yield return new WaitForSeconds(TimeForCurrentTween);
		}
	}

	private void AnimatePosAndScale()
	{
		if ( isStartedPosWithScaleAnimate )
			return;
		StartCoroutine( "CoroutineAnimatePosAndScale" );
		isStartedPosWithScaleAnimate = true;
	}

	public void VertShowHide()
	{
		if ( isToolBarShow )
		{
			StartCoroutine("ChangePos", false);
		}
		else
		{
			StartCoroutine("ChangePos", true);
		}
		
		// The flag flips at once, so IsToolBarShow reports the target state even while the slide
		// is still running.
		isToolBarShow = !isToolBarShow;
	}
	
	public void ForceHide()
	{
		isToolBarShow = false;
		// This moves it straight to the hidden position without easing, and stops any ChangePos
		// that is still moving it.
		StopCoroutine("ChangePos");
		rt.anchoredPosition3D = HidePos;
	}
}
