// Stand-in for iTween, the tweening library. It is a stand-in for the one tween that is used:
// ScaleFrom sets the object's scale to the given "scale" and brings it back to its own scale over
// "time" seconds, frame by frame, then sends "oncomplete" to "oncompletetarget" (or the object).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from;
    private Vector3 to;
    private float duration;
    private float elapsed;
    private bool ignoreTimeScale;
    private string onComplete;
    private GameObject onCompleteTarget;
    private object onCompleteParams;
    private bool done;

    // A table of the name and value pairs given one after the other.
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        foreach (DictionaryEntry entry in args)
        {
            values[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.to = target.transform.localScale;
        tween.from = values.ContainsKey("scale") && values["scale"] is Vector3 ? (Vector3)values["scale"] : tween.to;
        tween.duration = values.ContainsKey("time") ? Convert.ToSingle(values["time"]) : 1f;
        tween.ignoreTimeScale = values.ContainsKey("ignoretimescale") && Convert.ToBoolean(values["ignoretimescale"]);
        tween.onComplete = values.ContainsKey("oncomplete") ? values["oncomplete"] as string : null;
        tween.onCompleteTarget = values.ContainsKey("oncompletetarget") ? values["oncompletetarget"] as GameObject : null;
        tween.onCompleteParams = values.ContainsKey("oncompleteparams") ? values["oncompleteparams"] : null;
        target.transform.localScale = tween.from;
    }

    void Update()
    {
        if (done)
        {
            return;
        }
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
        transform.localScale = Vector3.Lerp(from, to, t);
        if (t < 1f)
        {
            return;
        }
        done = true;
        Destroy(this);
        if (!string.IsNullOrEmpty(onComplete))
        {
            GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
            if (onCompleteParams != null)
            {
                receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
