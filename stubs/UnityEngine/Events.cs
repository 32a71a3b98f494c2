// Stand-in for Unity: UnityEngine.Events and the EventTrigger of UnityEngine.EventSystems.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> _c in _calls.ToArray()) { _c(arg0); } }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    /// <summary>
    /// Nothing in this stub fires the entries; Unity's EventTrigger invokes their callbacks on
    /// pointer events.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();
    }
}
