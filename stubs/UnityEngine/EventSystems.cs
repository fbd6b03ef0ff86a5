// Stand-in for Unity's EventSystems: the pointer handler interfaces, PointerEventData, the
// EventSystem (what is selected and under the pointer) and EventTrigger (scene-wired calls).
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }

        /// <summary>
        /// The event system argument is ignored, unlike Unity, where BaseEventData keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public class EventSystem : MonoBehaviour
    {
        static EventSystem s_Current;

        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = FindObjectOfType<EventSystem>();
                return s_Current;
            }
        }

        public GameObject currentSelectedGameObject { get; internal set; }
        internal GameObject pointerOver;

        public bool IsPointerOverGameObject() => pointerOver != null;
    }

    /// <summary>Calls written like a button's onClick, made when the pointer events reach this object.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// Each field holds one call string. Unity's EventTrigger instead keeps a list of entries,
        /// each pairing an event type with a UnityEvent.
        /// </summary>
        public string pointerDown, pointerUp;

        void Call(string call)
        {
            if (!string.IsNullOrEmpty(call)) PersistentCall.Invoke(this, call);
        }

        public void OnPointerDown(PointerEventData eventData) => Call(pointerDown);
        public void OnPointerUp(PointerEventData eventData) => Call(pointerUp);
    }
}
