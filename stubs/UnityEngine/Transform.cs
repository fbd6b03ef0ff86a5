// Stand-in for Unity's Transform and RectTransform: the object tree and positions (no rotation).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// anchoredPosition is just the x and y of localPosition here, while Unity measures it from the
    /// anchor reference point, which need not be the parent's origin.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform m_Parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScale;
                if (m_Parent == null) return s;
                Vector3 p = m_Parent.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }

        public Vector3 position
        {
            get
            {
                if (m_Parent == null) return localPosition;
                Vector3 s = m_Parent.lossyScale, l = localPosition;
                return m_Parent.position + new Vector3(l.x * s.x, l.y * s.y, l.z * s.z);
            }
            set
            {
                if (m_Parent == null) { localPosition = value; return; }
                Vector3 s = m_Parent.lossyScale, d = value - m_Parent.position;
                localPosition = new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
            }
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new UnityException("GetChild: no child at " + index);
            return children[index];
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (m_Parent == parent) return;
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (m_Parent != null) m_Parent.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            m_Parent = parent;
            if (parent != null) parent.children.Add(this);
            else if (!gameObject.isAsset) Engine.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            Engine.ActivityChanged(gameObject, before);
        }

        internal void Detach()
        {
            if (m_Parent != null) m_Parent.children.Remove(this);
            m_Parent = null;
        }

        /// <summary>Finds a child by name, or by a path of names, among all children, active or not.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part && !c.gameObject.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// rect always assumes a centred pivot and takes its size from sizeDelta alone, while Unity
        /// places it by the pivot and sizes it from the anchors and parent as well, so the two
        /// differ once the anchors are apart.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y);
    }

    public class UnityException : System.Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}
