// Stand-in for Unity UI's graphics: Graphic, Text and Image hold what they would draw; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        public virtual void SetNativeSize()
        {
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine
{
}
