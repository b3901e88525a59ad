// Stand-in for UnityEngine.Object (Unity engine): identity, Unity's "fake null" after Destroy, Instantiate (copies an
// object with its components and children, references inside the copy pointing into the copy), Destroy (at the end
// of the frame, or after a delay), DontDestroyOnLoad and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string m_name = "";
        internal bool destroyed;

        public virtual string name { get => m_name; set => m_name = value; }

        public int GetInstanceID() => id;

        public override string ToString() => name + " (" + GetType().FullName + ")";
        /// <summary>
        /// Compares references only, so a destroyed object's Equals(null) is false here. Unity
        /// compares as == does, which gives true there.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x, yNull = !y;
            if (xNull || yNull) return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static void Destroy(Object obj) => Engine.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Engine.ScheduleDestroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is null) return;
            go.transform.root.gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.LiveObjects(type)) return o;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (Object o in Engine.LiveObjects(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object Instantiate(Object original) => Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        // New identity for a MemberwiseClone copy.
        internal virtual void ResetCopy()
        {
            id = ++nextId;
            destroyed = false;
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                // Shallow copy: arrays, lists and other referenced instances stay shared with the
                // original, and no references are remapped. Unity copies the object's serialized
                // data, so its copy gets its own lists.
                Object copy = (Object)original.MemberwiseClone();
                copy.ResetCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var made = new List<GameObject>();
            GameObject root;
            Engine.deferDepth++;
            try
            {
                root = CopyTree(source, null, map, made);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Value is Component c && !(c is Transform)) RemapFields(c, map);
                Transform t = root.transform, st = source.transform;
                t.localPosition = position ?? st.position;
                t.localRotation = rotation ?? st.rotation;
                root.name = source.name + "(Clone)";
                foreach (GameObject go in made)
                {
                    Engine.Register(go);
                    if (go.activeInHierarchy) Engine.Activate(go);
                }
            }
            finally
            {
                Engine.deferDepth--;
            }
            Engine.Flush();
            return original is GameObject ? root : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name, src);
            made.Add(go);
            map[src] = go;
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (!(parent is null))
            {
                t.m_parent = parent;
                parent.children.Add(t);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    map[c] = t;
                    continue;
                }
                // MemberwiseClone copies every field, private and non-serialized ones included.
                // Unity copies only serialized fields and leaves the others at their defaults.
                var copy = (Component)c.MemberwiseClone();
                copy.ResetCopy();
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children.ToArray())
                CopyTree(child.gameObject, t, map, made);
            return go;
        }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            Type type = c.GetType();
            if (!fieldCache.TryGetValue(type, out List<FieldInfo> fields))
            {
                fields = new List<FieldInfo>();
                // The walk stops below MonoBehaviour, Behaviour and Component, so fields declared
                // on those classes are never remapped.
                for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[type] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                object v = f.GetValue(c);
                object nv = Remap(v, map);
                if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
            }
        }

        // Unity objects of the copied hierarchy -> their copies; arrays and List<T> -> new copies (elements remapped).
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            // Any other reference, such as a plain class instance or a Dictionary, comes back as
            // is and stays shared with the original. Unity deep-copies serializable plain classes.
            switch (v)
            {
                case Object o:
                    return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    Type e = a.GetType().GetElementType();
                    if (a.Rank == 1 && !e.IsPrimitive && e != typeof(string))
                        for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in l) list.Add(Remap(item, map));
                    return list;
                default:
                    return v;
            }
        }
    }
}
