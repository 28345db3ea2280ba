// Stand-in for Unity's Transform: the parent/child hierarchy and local/world position, rotation and scale.
// Own code, written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_localPosition;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;

        public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
        public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
        public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        internal Vector3 lossyScale
        {
            // The world scale here is the plain product of the local scales up the chain,
            // rotations ignored, whereas Unity derives lossyScale from the world matrix; under a
            // rotated parent with uneven scale the two differ, and so do position and parent,
            // which use it.
            get { return parentTransform == null ? m_localScale : Vector3.Scale(parentTransform.lossyScale, m_localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return m_localPosition;
                return parentTransform.position + Quaternion.Rotate(parentTransform.rotation, Vector3.Scale(parentTransform.lossyScale, m_localPosition));
            }
            set
            {
                if (parentTransform == null) { m_localPosition = value; return; }
                Vector3 v = Quaternion.Rotate(Quaternion.Inverse(parentTransform.rotation), value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                m_localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? m_localRotation : Quaternion.Multiply(parentTransform.rotation, m_localRotation); }
            set { m_localRotation = parentTransform == null ? value : Quaternion.Multiply(Quaternion.Inverse(parentTransform.rotation), value); }
        }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position, scale = lossyScale;
                Quaternion rot = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 s = value == null ? Vector3.one : value.lossyScale;
                m_localScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
            }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public int GetChildCount() { return children.Count; }

        // A placeholder stands for an object of the missing scene or prefab: the children asked for are
        // there, as blank placeholders.
        public Transform GetChild(int index)
        {
            while (index >= children.Count && gameObject != null && gameObject.placeholder) gameObject.AddPlaceholderChild();
            // Past the last child of an object that is no placeholder, the list throws
            // ArgumentOutOfRangeException here, where Unity throws a UnityException for a child
            // out of bounds.
            return children[index];
        }

        // Moves along the object's own axes.
        public void Translate(Vector3 translation) { position = position + Quaternion.Rotate(rotation, translation); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

        internal void CopyLocal(Transform from, Transform newParent)
        {
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            m_localPosition = from.m_localPosition;
            m_localRotation = from.m_localRotation;
            m_localScale = from.m_localScale;
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
    }
}
