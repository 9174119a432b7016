/*
 * Wobbles a RectTransform's z rotation around the angle it had in Awake. Each cycle runs
 * CountFluctuation times a swing to +Angle, back, to -Angle and back, each swing a separate
 * ChangeAngleValue coroutine, then waits WaitNextFluctuation. The loop starts on enable while
 * AutoStart is true; StopAnimation clears AutoStart, so re-enabling will not restart it.
 */
using UnityEngine;
using System.Collections;

public class FluctuationSticker : MonoBehaviour
{
    [SerializeField]
    private float Angle = 30;
    [SerializeField]
    private Interpolate.EaseType curveOfAnimation = Interpolate.EaseType.EaseInOutQuint;
    [SerializeField]
    private int CountFluctuation = 4;
    [SerializeField]
    private float TimeForCurrentTween = 0.1f;
    [SerializeField]
    private float WaitNextFluctuation = 2f;

    [System.NonSerialized]
    public bool AutoStart = true;

    private float defaultAngle;

    private RectTransform rt;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
        defaultAngle = rt.localEulerAngles.z;
    }

    private IEnumerator ChangeAngleValue(float start, float end)
    {
        float time = 0;

        float distance = end - start;
        // Only z is rewritten each frame, and x and y keep the values read here.
        Vector3 curAngle = rt.localEulerAngles;
        do
        {
            time += Time.deltaTime;

            curAngle.z = Interpolate.Ease(curveOfAnimation)(start, distance, time, TimeForCurrentTween);
            rt.localEulerAngles = curAngle;

            if (time <= TimeForCurrentTween)
                yield return null;
        }
        while (time <= TimeForCurrentTween);

        // The last eased step uses a time past the duration, so z is set exactly to end.
        curAngle.z = end;
        rt.localEulerAngles = curAngle;
    }

    private IEnumerator CoroutineStartAnimation()
    {
        while (true)
        {
            for (int i=0; i< CountFluctuation; i++)
            {
                StartCoroutine(ChangeAngleValue(defaultAngle, defaultAngle + Angle));
                yield return new WaitForSeconds(TimeForCurrentTween);

                StartCoroutine(ChangeAngleValue(defaultAngle + Angle, defaultAngle));
                yield return new WaitForSeconds(TimeForCurrentTween);

                StartCoroutine(ChangeAngleValue(defaultAngle, defaultAngle - Angle));
                yield return new WaitForSeconds(TimeForCurrentTween);

                StartCoroutine(ChangeAngleValue(defaultAngle - Angle, defaultAngle));
                yield return new WaitForSeconds(TimeForCurrentTween);
            }
            yield return new WaitForSeconds(WaitNextFluctuation);
        }
    }

    private void SetDefaultAngle()
    {
        Vector3 curAngle = rt.localEulerAngles;
        curAngle.z = defaultAngle;
        rt.localEulerAngles = curAngle;
    }

    public void OnEnable()
    {
        if (AutoStart)
            StartAnimation();
    }

    public void StartAnimation()
    {
        // Only a coroutine started by name can be stopped by name, and stopping first keeps a
        // second call from running two loops at once.
        StopCoroutine("CoroutineStartAnimation");
        StartCoroutine("CoroutineStartAnimation");
    }

    public void StopAnimation()
    {
        AutoStart = false;
        StopCoroutine("CoroutineStartAnimation");
        // The string stop leaves any running ChangeAngleValue tween going, so an immediate reset
        // could be overwritten by it; the reset is deferred 0.1 seconds instead.
        Invoke("SetDefaultAngle", 0.1f);
    }
}
