/*
 * Turns the RectTransform about its local z axis by AddAngle degrees on each ChangeAngle call,
 * easing over TimeForCurrentTween seconds in a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RotateObject : MonoBehaviour
{
    private RectTransform rt;

    [SerializeField]
    private float AddAngle = 180;
    [SerializeField]
    private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;

    [SerializeField]
    private float TimeForCurrentTween = 1;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    private IEnumerator ChangeAngleValue(float start, float end)
    {
        float time = 0;
        float distance = end - start;

        Vector3 curAngle = rt.localEulerAngles;

        do
        {
            time += Time.deltaTime;
            curAngle.z = Interpolate.Ease(curveOfAnimation).Invoke(start, distance, time, TimeForCurrentTween);
            rt.localEulerAngles = curAngle;
            
            // Time is advanced before sampling, so the final sample lands past the duration and is
            // followed by a snap to the exact end angle.
            if (time <= TimeForCurrentTween) yield return new WaitForEndOfFrame();
        }
        while (time <= TimeForCurrentTween);

        curAngle.z = end;
        rt.localEulerAngles = curAngle;
    }

    public void ChangeAngle()
    {
        // Starts from the current z, so a call made mid-turn begins from that angle, and both
        // coroutines write z until each one ends.
        StartCoroutine(ChangeAngleValue(rt.localEulerAngles.z, rt.localEulerAngles.z + AddAngle));
    }
}
