using UnityEngine;

/// <summary>
/// Easing functions for the game's tweens: a value from start over distance in the given time.
/// </summary>
public class Interpolate
{
    public enum EaseType
    {
        Linear,
        EaseInOutQuint
    }

    /// <summary>
    /// Value at elapsedTime; elapsed time past the duration counts as the duration.
    /// </summary>
    public delegate float Function(float start, float distance, float elapsedTime, float duration);

    public static Function Ease(EaseType type)
    {
        switch (type)
        {
            case EaseType.EaseInOutQuint:
                return EaseInOutQuint;
            default:
                return Linear;
        }
    }

    private static float Progress(float elapsedTime, float duration)
    {
        if (duration <= 0f)
        {
            return 1f;
        }
        return Mathf.Clamp01(elapsedTime / duration);
    }

    private static float Linear(float start, float distance, float elapsedTime, float duration)
    {
        return start + distance * Progress(elapsedTime, duration);
    }

    private static float EaseInOutQuint(float start, float distance, float elapsedTime, float duration)
    {
        float t = Progress(elapsedTime, duration) * 2f;
        if (t < 1f)
        {
            return start + distance / 2f * t * t * t * t * t;
        }
        t -= 2f;
        return start + distance / 2f * (t * t * t * t * t + 2f);
    }
}
