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

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        public Sprite sprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
        public bool preserveAspect;

        public Sprite overrideSprite
        {
            get { return sprite; }
            set { sprite = value; }
        }

        public override void SetNativeSize()
        {
            if (sprite != null)
            {
                rectTransform.sizeDelta = sprite.rect.size;
            }
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;

        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f }; }
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic;
        public Image image;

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
        public Graphic graphic;
        public ToggleGroup group;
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

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
    }

    public class InputField : Selectable
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public int characterLimit;
        public Text textComponent;
        [SerializeField]
        private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (characterLimit > 0 && value.Length > characterLimit)
                {
                    value = value.Substring(0, characterLimit);
                }
                if (m_Text == value)
                {
                    return;
                }
                m_Text = value;
                if (textComponent != null)
                {
                    textComponent.text = value;
                }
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
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public bool inertia = true;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public Vector2 velocity;
        [SerializeField]
        private Vector2 m_NormalizedPosition;

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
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

        public float verticalNormalizedPosition
        {
            get { return m_NormalizedPosition.y; }
            set { normalizedPosition = new Vector2(m_NormalizedPosition.x, value); }
        }

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance = new Vector2(1f, -1f);
    }

    public class Outline : Shadow
    {
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;
    }

    public class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
        public TextAnchor childAlignment;
    }

    public class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
        public bool childForceExpandWidth = true;
        public bool childForceExpandHeight = true;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
        public Vector2 spacing;
        public int constraintCount = 2;
    }

    public class ContentSizeFitter : UIBehaviour
    {
    }
}

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        public int left;
        public int right;
        public int top;
        public int bottom;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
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
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, null, out local);
            return rect.rect.Contains(local);
        }
    }
}
