/*
 * Filters UI raycasts so the Image counts as hit only where its sprite pixel is not fully
 * transparent. IsRaycastLocationValid turns the screen point into a position measured from the
 * rect's bottom-left corner. It maps that position to a texel of the sprite's texture according to
 * the Image type and tests the texel's alpha. Start must have cached the Image before the first
 * check.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(Image))]
    [AddComponentMenu("UI/Extensions/Raycast Mask")]
    public class RaycastMask : MonoBehaviour, ICanvasRaycastFilter
    {

        private Image _image;
        private Sprite _sprite;

        private void Start()
        {
            _image = GetComponent<Image>();
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // The sprite is read again on every check, so a sprite swap on the Image is followed.
            _sprite = _image.sprite;

            var rectTransform = (RectTransform)transform;

            Vector2 localPositionInRectangle;
            RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, sp, eventCamera, out localPositionInRectangle);

            // Adding pivot times size moves the origin from the pivot to the bottom-left corner,
            // so points inside the rect run from 0 to width and from 0 to height.
            Vector2 p = new Vector2(
                localPositionInRectangle.x + (rectTransform.pivot.x) * rectTransform.rect.width,
                localPositionInRectangle.y + (rectTransform.pivot.y) * rectTransform.rect.height
            );

            Rect textureRect = _sprite.textureRect;
            Rect imageRect = rectTransform.rect;

            int xPosOnTexture = 0;
            int yPosOnTexture = 0;

            switch (_image.type)
            {
                case Image.Type.Sliced:
                    Vector4 innerBorders = _sprite.border;

                    // Border zones map pixel for pixel from the near edge, and the middle is
                    // stretched; e.g. borders 10 and 10, texture width 40, rect width 100: p.x 95
                    // gives textureRect.x + 35, and p.x 55 gives 10 + 45/80*20 = 21.25, floored to
                    // 21.
                    if (p.x < innerBorders.x)
                    {
                        xPosOnTexture = Mathf.FloorToInt(textureRect.x + p.x);
                    }
                    else if (p.x > imageRect.width - innerBorders.z)
                    {
                        xPosOnTexture = Mathf.FloorToInt(textureRect.x + textureRect.width - (imageRect.width - p.x));
                    }
                    else
                    {
                        xPosOnTexture = Mathf.FloorToInt(textureRect.x + innerBorders.x + (p.x - innerBorders.x) / (imageRect.width - innerBorders.x - innerBorders.z) * (textureRect.width - innerBorders.x - innerBorders.z));
                    }

                    if (p.y < innerBorders.y)
                    {
                        yPosOnTexture = Mathf.FloorToInt(textureRect.y + p.y);
                    }
                    else if (p.y > imageRect.height - innerBorders.w)
                    {
                        yPosOnTexture = Mathf.FloorToInt(textureRect.y + textureRect.height - (imageRect.height - p.y));
                    }
                    else
                    {
                        yPosOnTexture = Mathf.FloorToInt(textureRect.y + innerBorders.y + (p.y - innerBorders.y) / (imageRect.height - innerBorders.y - innerBorders.w) * (textureRect.height - innerBorders.y - innerBorders.w));
                    }
                    break;
                case Image.Type.Simple:
                default:
                    // Scales proportionally; e.g. texture width 100, rect width 200, p.x 50 gives
                    // textureRect.x + 25.
                    xPosOnTexture = Mathf.FloorToInt(textureRect.x + textureRect.width * p.x / imageRect.width);
                    yPosOnTexture = Mathf.FloorToInt(textureRect.y + textureRect.height * p.y / imageRect.height);
                    break;

            }

            try
            {
                var color = _sprite.texture.GetPixel(xPosOnTexture, yPosOnTexture);
                return color.a > 0;
            }
            catch (UnityException)
            {
                Debug.LogWarning("Mask texture not readable, set your sprite to Texture Type 'Advanced' and check 'Read/Write Enabled'");
                Destroy(this);
                return false;
            }
        }
    }
}
