// Stand-in for the Unity engine's Transform and RectTransform: the hierarchy, local and world
// position, rotation and scale, and the rectangle of a UI element from its anchors and pivot.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized]
        internal Transform parentValue;
        [NonSerialized]
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 lossyScale
        {
            // Multiplies scales component by component and ignores rotation, while Unity's
            // lossyScale takes rotated parents into account.
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
            return parentValue == null ? p : parentValue.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = parentValue == null ? point : parentValue.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentValue)
            {
                return;
            }
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                gameObject.sceneId = newParent.gameObject.sceneId;
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            bool isActive = gameObject.activeInHierarchy;
            if (wasActive != isActive)
            {
                gameObject.ActivateTree(isActive);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public int GetSiblingIndex()
        {
            // A root transform gives 0 here; Unity gives its index among the scene's root objects.
            return parentValue == null ? 0 : parentValue.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            // Does nothing for a root transform in this stub, unlike Unity, which reorders the
            // scene's root objects.
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
                parentValue.children.Insert(Math.Max(0, Math.Min(index, parentValue.children.Count)), this);
            }
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        private Vector2 ParentSize
        {
            get
            {
                RectTransform p = parent as RectTransform;
                return p == null ? new Vector2(Screen.width, Screen.height) : p.rect.size;
            }
        }

        // The point of the parent's rectangle that anchoredPosition is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                RectTransform p = parent as RectTransform;
                if (p == null)
                {
                    return Vector2.zero;
                }
                Rect r = p.rect;
                Vector2 anchor = new Vector2(Mathf.Lerp(anchorMin.x, anchorMax.x, pivot.x), Mathf.Lerp(anchorMin.y, anchorMax.y, pivot.y));
                return new Vector2(r.xMin + r.width * anchor.x, r.yMin + r.height * anchor.y);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentSize;
                Vector2 size = new Vector2(sizeDelta.x + parentSize.x * (anchorMax.x - anchorMin.x), sizeDelta.y + parentSize.y * (anchorMax.y - anchorMin.y));
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set
            {
                Vector2 p = value + AnchorReference;
                localPosition = new Vector3(p.x, p.y, localPosition.z);
            }
        }

        public Vector3 anchoredPosition3D
        {
            get
            {
                Vector2 p = anchoredPosition;
                return new Vector3(p.x, p.y, localPosition.z);
            }
            set
            {
                anchoredPosition = value;
                localPosition = new Vector3(localPosition.x, localPosition.y, value.z);
            }
        }
    }
}
