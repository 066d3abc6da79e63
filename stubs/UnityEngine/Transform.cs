// Stand-in for the Unity engine API (UnityEngine): Transform and RectTransform with real parent/child TRS math. Plain; not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        /// <summary>Set true whenever this transform (or a parent) changes; the game clears it.</summary>
        public bool hasChanged { get; set; } = true;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; Changed(); } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; Changed(); } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; Changed(); } }

        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPos) : localPos; }
            set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform != null ? parentTransform.rotation * localRot : localRot; }
            set { localRotation = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>
        /// Scales multiply axis by axis, so rotation has no effect; Unity approximates the skewed
        /// world scale of a rotated child under a non-uniformly scaled parent.
        /// </summary>
        public Vector3 lossyScale
        {
            get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, localScl) : localScl; }
        }

        public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
        public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform != null ? parentTransform.root : this; } }
        public int childCount { get { return children.Count; } }

        bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform)
            {
                if (t == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A direct child by name, or a path such as "a/b".</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        /// <summary>Re-parents; with worldPositionStays the world position, rotation and scale are kept.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == this || (newParent != null && newParent.IsChildOf(this)))
            {
                Debug.LogError("Cannot make a transform a child of itself or of its children.");
                return;
            }
            bool wasActive = go.activeInHierarchy;
            Vector3 p = position, s = lossyScale;
            Quaternion r = rotation;
            Attach(newParent);
            if (worldPositionStays)
            {
                Vector3 ps = newParent != null ? newParent.lossyScale : Vector3.one;
                localPos = newParent != null ? newParent.InverseTransformPoint(p) : p;
                localRot = newParent != null ? Quaternion.Inverse(newParent.rotation) * r : r;
                localScl = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
            Changed();
            if (wasActive && !go.activeInHierarchy)
            {
                Host.Deactivate(go, true);
            }
            else if (!wasActive && go.activeInHierarchy)
            {
                Host.Activate(go);
            }
        }

        static float Div(float a, float b) { return b != 0f ? a / b : 0f; }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentTransform != null ? parentTransform.TransformPoint(v) : v;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
            v = Quaternion.Inverse(localRot) * (v - localPos);
            return new Vector3(Div(v.x, localScl.x), Div(v.y, localScl.y), Div(v.z, localScl.z));
        }


        internal void Changed()
        {
            hasChanged = true;
            foreach (Transform c in children)
            {
                c.Changed();
            }
        }

        internal virtual void CopyLocal(Transform source)
        {
            localPos = source.localPos;
            localRot = source.localRot;
            localScl = source.localScl;
        }

        /// <summary>Takes the place of a plain Transform (a RectTransform added to an object).</summary>
        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            parentTransform = old.parentTransform;
            if (parentTransform != null)
            {
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            }
            children = old.children;
            foreach (Transform c in children)
            {
                c.parentTransform = this;
            }
            old.isDestroyed = true;
        }

        /// <summary>Enumerates the children by index, as Unity does.</summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < children.Count; i++)
            {
                yield return children[i];
            }
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        Rect ParentRect { get { return parent is RectTransform p ? p.rect : new Rect(0f, 0f, 0f, 0f); } }

        /// <summary>The rect in local space: sizeDelta plus the parent's size between the anchors, around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 size = sizeDelta + Vector2.Scale(pr.size, anchorMax - anchorMin);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot);
                return pr.min + Vector2.Scale(pr.size, a);
            }
        }

        /// <summary>The pivot's position relative to the anchor reference point.</summary>
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set { Vector2 p = AnchorReference + value; localPosition = new Vector3(p.x, p.y, localPosition.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Vector2 parentSize = ParentRect.size;
            Vector2 d = sizeDelta;
            d[i] = size - parentSize[i] * (anchorMax[i] - anchorMin[i]);
            sizeDelta = d;
        }

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            if (source is RectTransform r)
            {
                anchorMin = r.anchorMin;
                anchorMax = r.anchorMax;
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
            }
        }
    }
}
