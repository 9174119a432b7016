/*
 * Eases the Content transform between two world positions in a coroutine, one frame per step.
 * InitMove starts either one tween or, with an impulse, two chained tweens: the first goes to a
 * point offset from the target, and the second waits for the first to finish before hopping back
 * to the target. The isMove flag they share makes an ordinary request that arrives during a
 * running move do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public Transform Content;

    public Interpolate.EaseType curveOfMove;

    /// <summary>
    /// Set while a tween runs; only requests with wait false check it.
    /// </summary>
    private bool isMove = false;

    private IEnumerator CoroutineInitMove(Vector3 start, Vector3 end, float timeMove, float waitTime, float xOffsetForWait = 0f, bool wait = false)
    {
        // A request with wait true skips the busy check and leaves Content where it is instead of
        // jumping it to start.
        if(!isMove || wait)
        {
            isMove = true;
            if(!wait) Content.position = start;
            if(waitTime > 0f)
            {
                // During the delay Content sits at start, shifted on x by xOffsetForWait.
                if(xOffsetForWait!=0f)
                {
                    Vector3 waitPos = start;
                    waitPos.x += xOffsetForWait;
                    Content.position = waitPos;
                }
                yield return new WaitForSeconds(waitTime);
            }
            float time = 0;
            Vector3 distance = end - start;
            Vector3 curPos = Content.position;

            do
            {
                time += Time.deltaTime;
                curPos.x = Interpolate.Ease(curveOfMove).Invoke(start.x, distance.x, time, timeMove);
                curPos.y = Interpolate.Ease(curveOfMove).Invoke(start.y, distance.y, time, timeMove);
                curPos.z = Interpolate.Ease(curveOfMove).Invoke(start.z, distance.z, time, timeMove);
                if (!float.IsNaN(curPos.x) && !float.IsNaN(curPos.y) && !float.IsNaN(curPos.z))
                    Content.position = curPos;
                // Time is advanced before sampling, so the last pass runs with time past timeMove
                // and does not yield; e.g. timeMove 0.5 at 0.2 s frames samples at 0.2, 0.4 and
                // 0.6, then snaps to end.
                if (time <= timeMove) yield return null;
            }
            while (time <= timeMove);
            Content.position = end;
            isMove = false;
        }
    }

    public void InitMove(Vector3 start, Vector3 end, float timeMove, float waitTime = 0f, float xOffsetForWait = 0f, bool withImpuls = false, float xImpuls = 0f, float yImpuls = 0)
    {
        if(!withImpuls)
            StartCoroutine(CoroutineInitMove(start, end, timeMove, waitTime, xOffsetForWait));
        else
        {
            Vector3 impuls = end;
            impuls.x += xImpuls;
            impuls.y += yImpuls;
            StartCoroutine(CoroutineInitMove(start, impuls, timeMove, waitTime, xOffsetForWait));
            // Waits timeMove plus waitTime, until the first tween should be done, then moves from
            // the impulse point to end in 0.1 s.
            StartCoroutine(CoroutineInitMove(impuls, end, 0.1f, timeMove+waitTime, 0f, true));
        }
    }
}
