// Stand-in for the Unity engine's EventSystems: the pointer and drag handler interfaces, the event
// data and EventTrigger. The host (or a test) calls the handlers as the input module would.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }

        /// <summary>
        /// The event system argument is ignored, and position is the only field. Unity's
        /// PointerEventData also carries the button, delta, press position and raycast results.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventSystem : MonoBehaviour
    {
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerDown,
        PointerUp,
        PointerClick,
        Drag,
        Drop,
        BeginDrag = 13,
        EndDrag = 14
    }

    /// <summary>
    /// No enter, exit or drop handler is implemented, so PointerEnter, PointerExit and Drop entries
    /// never fire, unlike in Unity's EventTrigger.
    /// </summary>
    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        private void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers)
            {
                if (entry.eventID == id)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
        public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
        public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
    }

    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
