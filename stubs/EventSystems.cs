// A stand-in for the Unity engine's API, written from what this project calls.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Base of the UI components.
    /// </summary>
    public class UIBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Called when the component wakes.
        /// </summary>
        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Called once before the component's first Update.
        /// </summary>
        protected virtual void Start()
        {
        }
    }

    /// <summary>
    /// Data of an event the event system sends.
    /// </summary>
    public class BaseEventData
    {
    }

    /// <summary>
    /// Data of a pointer event.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Stand-in's own: how far the mouse wheel turned, on one axis.
        /// </summary>
        public float scrollDelta;
    }

    /// <summary>
    /// Receives cancel events.
    /// </summary>
    public interface ICancelHandler
    {
        void OnCancel(BaseEventData eventData);
    }

    /// <summary>
    /// Receives submit events.
    /// </summary>
    public interface ISubmitHandler
    {
        void OnSubmit(BaseEventData eventData);
    }

    /// <summary>
    /// Receives pointer clicks.
    /// </summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>
    /// The kinds of event an <see cref="EventTrigger"/> entry can answer.
    /// </summary>
    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        Scroll
    }

    /// <summary>
    /// Runs the callbacks of its entries when the object gets their events.
    /// </summary>
    public class EventTrigger : MonoBehaviour
    {
        /// <summary>
        /// The entries, each an event kind with its callback.
        /// </summary>
        public List<Entry> triggers = new List<Entry>();

        /// <summary>
        /// Called by the event system when the pointer enters the object.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);

        /// <summary>
        /// Called by the event system when the pointer leaves the object.
        /// </summary>
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);

        /// <summary>
        /// Called by the event system when the mouse wheel turns over the object.
        /// </summary>
        public virtual void OnScroll(PointerEventData eventData) => Execute(EventTriggerType.Scroll, eventData);

        /// <summary>
        /// Runs the callbacks of the entries for that event kind.
        /// </summary>
        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
                if (entry.eventID == id) entry.callback.Invoke(eventData);
        }

        /// <summary>
        /// An event kind and the callback that answers it.
        /// </summary>
        public class Entry
        {
            /// <summary>
            /// The event kind.
            /// </summary>
            public EventTriggerType eventID;

            /// <summary>
            /// What runs when the event comes.
            /// </summary>
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>
        /// The callback of an entry.
        /// </summary>
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }
    }
}
