// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, the event data classes, EventSystem and
// the pointer handler interfaces. Input modules and raycasting are not rebuilt; PointerDriver (beside
// this file) delivers pointer events to handlers as the EventSystem's input module would.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class AbstractEventData { }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        // The first enabled EventSystem on an active GameObject, as Unity keeps it; null when none.
        public static EventSystem current
        {
            get
            {
                foreach (EventSystem es in Engine.AllComponents<EventSystem>())
                    if (es.enabled) return es;
                return null;
            }
        }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
}
