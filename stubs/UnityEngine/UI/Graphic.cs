// Stand-in for Unity UI's graphics: Graphic, Text and Image hold what they would draw; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetNativeSize()
        {
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            color = new Color(color.r, color.g, color.b, alpha);
        }
    }

    public class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public TextAnchor alignment;
    }
}

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}
