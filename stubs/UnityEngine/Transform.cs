// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): parent and children,
// local and world position, rotation and scale, lookups by name and sibling order.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parent_;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parent_; }
            set { SetParent(value, true); }
        }

        public Transform root => parent_ == null ? this : parent_.root;

        public Vector3 position
        {
            get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
            set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
            set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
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

        public Vector3 lossyScale => parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);

        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : TransformDirection(translation);
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parent_) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SetParentRaw(parent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = parent_ == null ? Vector3.one : parent_.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            if (gameObject.IsBuilding) return;
            bool isActive = gameObject.activeInHierarchy;
            if (!wasActive && isActive) EngineLoop.ActivateTree(gameObject);
            else if (wasActive && !isActive) EngineLoop.DeactivateTree(gameObject);
        }

        internal void SetParentRaw(Transform parent)
        {
            if (parent_ != null) parent_.children.Remove(this);
            parent_ = parent;
            if (parent_ != null) parent_.children.Add(this);
        }

        internal void CopyLocal(Transform source)
        {
            localPosition = source.localPosition;
            localRotation = source.localRotation;
            localScale = source.localScale;
            if (source is RectTransform s && this is RectTransform d) d.CopyRect(s);
        }

        internal void MoveTo(Transform replacement)
        {
            replacement.CopyLocal(this);
            replacement.parent_ = parent_;
            if (parent_ != null) parent_.children[parent_.children.IndexOf(this)] = replacement;
            foreach (Transform child in children)
            {
                child.parent_ = replacement;
                replacement.children.Add(child);
            }
            children.Clear();
            destroyed = true;
        }

        public Transform Find(string n)
        {
            string[] parts = n.Split('/');
            Transform current = this;
            foreach (string part in parts)
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                current = next;
            }
            return current;
        }

        public Transform GetChild(int index) { return children[index]; }


        public void SetSiblingIndex(int index)
        {
            // A transform without a parent keeps its place in this stub, while Unity's
            // SetSiblingIndex on a root object reorders it among the scene's root objects.
            if (parent_ == null) return;
            parent_.children.Remove(this);
            parent_.children.Insert(Mathf.Clamp(index, 0, parent_.children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // In this stub anchoredPosition is simply localPosition, whatever the anchors and
            // pivot are; in Unity it is the pivot's offset from the anchor reference point, so the
            // two can differ.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        internal void CopyRect(RectTransform s)
        {
            sizeDelta = s.sizeDelta;
        }
    }
}
