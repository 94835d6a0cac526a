// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Text, Image, Selectable, Button, Toggle) and its events
// (UnityEngine.Events: UnityEvent, UnityAction), with persistent listeners as the inspector binds them.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
        class Persistent { public Object target; public MethodInfo method; public object[] args; }
        List<Persistent> persistent = new List<Persistent>();

        internal void AddPersistent(Object target, MethodInfo method, object[] args)
        {
            persistent.Add(new Persistent { target = target, method = method, args = args });
        }

        protected void InvokePersistent(object dynamicArg, bool hasArg)
        {
            foreach (Persistent p in persistent.ToArray())
            {
                if (p.target == null) continue;
                object[] args = p.args ?? (p.method.GetParameters().Length == 1 ? new[] { hasArg ? dynamicArg : null } : new object[0]);
                try { p.method.Invoke(p.target, args); }
                catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            }
        }

        protected abstract UnityEventBase NewEmpty();

        /// <summary>A copy for Instantiate: persistent listeners move to the copied targets, runtime listeners are not copied.</summary>
        internal UnityEventBase CloneMapped(Func<Object, Object> map)
        {
            UnityEventBase copy = NewEmpty();
            foreach (Persistent p in persistent) copy.AddPersistent(map(p.target), p.method, p.args);
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke()
        {
            InvokePersistent(null, false);
            foreach (UnityAction call in calls.ToArray())
            {
                try { call(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        protected override UnityEventBase NewEmpty() { return (UnityEventBase)Activator.CreateInstance(GetType()); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0, true);
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                try { call(arg0); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }
        protected override UnityEventBase NewEmpty() { return (UnityEventBase)Activator.CreateInstance(GetType()); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field, so values outside 0 to 1 are kept; Unity's fillAmount clamps to that
        /// range.
        /// </summary>
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn = true;
        /// <summary>A new value invokes onValueChanged.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }
}
