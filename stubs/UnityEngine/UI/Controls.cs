// Stand-in for Unity UI's controls and layout components: they keep their state and raise their
// events as Unity's do; nothing is drawn or laid out.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;

        /// <summary>
        /// Copies the sprite's pixel size to sizeDelta only; Unity also scales it by the
        /// pixels-per-unit ratio and sets anchorMax to anchorMin.
        /// </summary>
        public override void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white }; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;

        public bool IsInteractable()
        {
            if (!interactable)
            {
                return false;
            }
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        // A click from the input module: only an active, interactable button answers.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField]
        private bool m_IsOn;

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        [SerializeField]
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        public RectTransform content;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        [SerializeField]
        private Vector2 m_NormalizedPosition;

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            // Only stores the value and raises onValueChanged; Unity's ScrollRect also moves the
            // content to match.
            set
            {
                if (m_NormalizedPosition == value)
                {
                    return;
                }
                m_NormalizedPosition = value;
                onValueChanged.Invoke(value);
            }
        }

        public float horizontalNormalizedPosition
        {
            get { return m_NormalizedPosition.x; }
            set { normalizedPosition = new Vector2(value, m_NormalizedPosition.y); }
        }
    }

    public class Shadow : UIBehaviour
    {
    }

    public class Mask : UIBehaviour
    {
    }

    public class LayoutGroup : UIBehaviour
    {
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 spacing;
        public int constraintCount = 2;
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public static class RectTransformUtility
    {
        // A screen-space overlay canvas: screen points are world points.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam and always returns true; Unity uses the camera for non-overlay canvases
            // and returns false when the point cannot be projected onto the rectangle's plane.
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
