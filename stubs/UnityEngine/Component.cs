// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity engine): a part of a GameObject, reaching its
// object, transform, tag, sibling components and SendMessage; Behaviour adds the enabled switch (OnEnable/OnDisable).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Component also has BroadcastMessage, SendMessageUpwards, GetComponentInParent and
    /// TryGetComponent, and none of them is here.
    /// </summary>
    public class Component : Object
    {
        [ThreadStatic] internal static GameObject adding;

        public Component() { gameObject = adding; }

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour b) Engine.EnabledChanged(b);
            }
        }

    }
}
