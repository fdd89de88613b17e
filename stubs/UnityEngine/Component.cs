// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour (invokes and coroutines run by Engine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                bool wasLive = isActiveAndEnabled;
                isEnabled = value;
                if (awoken && owner != null && owner.activeInHierarchy && wasLive != isActiveAndEnabled)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && owner != null && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<Engine.Invocation> invokes = new List<Engine.Invocation>();

        public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Exists(i => i.method == methodName); }
        public bool IsInvoking() { return invokes.Count > 0; }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            // When the method is missing or returns no IEnumerator, this gives null and logs
            // nothing, where Unity logs that the coroutine couldn't be started.
            IEnumerator routine = Engine.CallMethod(this, methodName, null) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
    }
}
