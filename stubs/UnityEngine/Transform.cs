// Stand-in for UnityEngine.Transform (Unity engine): local position/rotation/scale, parent and children. World position
// = parent's world position + parent's world scale * localPosition (rotation is not part of the hierarchy math; world
// rotation adds the Euler angles up the chain).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Transform also has eulerAngles, localEulerAngles, Find, DetachChildren, LookAt and
    /// enumeration over its children, and none of them is here.
    /// </summary>
    public class Transform : Component
    {
        internal Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale => m_parent is null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => m_parent is null ? localPosition : m_parent.position + Vector3.Scale(m_parent.lossyScale, localPosition);
            set => localPosition = m_parent is null ? value : Divide(value - m_parent.position, m_parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => m_parent is null ? localRotation : Quaternion.Euler(m_parent.rotation.eulerAngles + localRotation.eulerAngles);
            set => localRotation = m_parent is null ? value : Quaternion.Euler(value.eulerAngles - m_parent.rotation.eulerAngles);
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!(t.m_parent is null)) t = t.m_parent;
                return t;
            }
        }

        public Transform parent
        {
            get => m_parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!(p is null) && p.destroyed) p = null;
            for (Transform t = p; !(t is null); t = t.m_parent)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own child");
                    return;
                }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            List<GameObject> tree = Tree();
            var before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            m_parent?.children.Remove(this);
            m_parent = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p is null ? ws : Divide(ws, p.lossyScale);
            }
            Engine.ActiveChanged(tree, before);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void Translate(Vector3 translation) => position += Rotate(rotation.eulerAngles, translation);

        // This object and all below it, parents first.
        internal List<GameObject> Tree()
        {
            var list = new List<GameObject>();
            void Walk(Transform t)
            {
                list.Add(t.gameObject);
                foreach (Transform c in t.children) Walk(c);
            }
            Walk(this);
            return list;
        }

        static Vector3 Divide(Vector3 a, Vector3 b) =>
            new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        // Unity's Euler order: z, then x, then y.
        static Vector3 Rotate(Vector3 euler, Vector3 v)
        {
            double d = Math.PI / 180;
            double cz = Math.Cos(euler.z * d), sz = Math.Sin(euler.z * d);
            double x = v.x * cz - v.y * sz, y = v.x * sz + v.y * cz, z = v.z;
            double cx = Math.Cos(euler.x * d), sx = Math.Sin(euler.x * d);
            double y2 = y * cx - z * sx, z2 = y * sx + z * cx;
            double cy = Math.Cos(euler.y * d), sy = Math.Sin(euler.y * d);
            return new Vector3((float)(x * cy + z2 * sy), (float)y2, (float)(-x * sy + z2 * cy));
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
