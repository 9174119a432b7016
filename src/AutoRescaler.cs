/*
 * Pulses a RectTransform's scale back and forth between MinScale and MaxScale forever, from a
 * coroutine started on each enable. Each leg eases x and y through Interpolate, copies y into z,
 * snaps to the leg's end vector and reverses; a leg ending on MinScale is followed by an
 * OffsetRepeat-second pause.
 */
using UnityEngine;

public class AutoRescaler : MonoBehaviour
{
    [SerializeField]
    private Interpolate.EaseType curveOfAnimation;
    [SerializeField]
    private Vector3 MinScale = Vector3.one;
    [SerializeField]
    private Vector3 MaxScale = new Vector3(1.2f, 1.2f, 1.2f);
    [SerializeField]
    private float TimeForCurrentTween = 1;
    [SerializeField]
    private float OffsetRepeat;
    private RectTransform rt;

    private void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        StartCoroutine(ChangeScaleValue());
    }

    private System.Collections.IEnumerator ChangeScaleValue()
    {
        bool toMinScale = true;
        float time;
        Vector3 scale;
        Vector3 vectorStart;
        Vector3 vectorEnd;
        Vector3 vectorDistance;
        while (true)
        {
            time = 0;

            vectorStart = toMinScale ? MinScale : MaxScale;
            vectorEnd = toMinScale ? MaxScale : MinScale;

            vectorDistance = vectorEnd - vectorStart;
            do
            {
                time += Time.deltaTime;

                scale.x = Interpolate.Ease(curveOfAnimation)(vectorStart.x, vectorDistance.x, time, TimeForCurrentTween);
                scale.y = Interpolate.Ease(curveOfAnimation)(vectorStart.y, vectorDistance.y, time, TimeForCurrentTween);
                scale.z = scale.y;
                rt.localScale = scale;

                // With a one-second tween and 0.4-second frames, time goes 0.4 and 0.8, each
                // yielding a frame, then 1.2 ends the leg without a yield, so the snap below lands
                // in that same frame.
                if (time <= TimeForCurrentTween)
                    yield return null;
            }
            while (time <= TimeForCurrentTween);
            rt.localScale = vectorEnd;
            toMinScale = !toMinScale;

            if (toMinScale)
                yield return new WaitForSeconds(OffsetRepeat);
        }
    }
}
