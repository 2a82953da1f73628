// Not a Unity type: the start's hand on the pointer, playing the EventSystem's touch input module.
// Down/Drag/Up feed Input.SetTouch and, while an enabled EventSystem is active, send PointerEventData
// (pointer 0) to the first handler on the pressed object or up its parents; Up also clicks the first
// active, enabled, interactable Button there. The pressed object's transform position x,y is taken
// as its screen position.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerDriver
    {
        static GameObject pressed;
        static Vector2 pressPosition, position;

        public static void Down(GameObject target)
        {
            pressed = target;
            Vector3 p = target.transform.position;
            pressPosition = position = new Vector2(p.x, p.y);
            Input.SetTouch(TouchPhase.Began, position);
            Send<IPointerDownHandler>(new Vector2(0, 0), h => h.OnPointerDown);
        }

        public static void Drag(Vector2 delta)
        {
            if (pressed == null) return;
            position = new Vector2(position.x + delta.x, position.y + delta.y);
            Input.SetTouch(TouchPhase.Moved, position);
            Send<IDragHandler>(delta, h => h.OnDrag);
        }

        public static void Up()
        {
            if (pressed == null) return;
            Input.SetTouch(TouchPhase.Ended, position);
            Send<IPointerUpHandler>(new Vector2(0, 0), h => h.OnPointerUp);
            Button button = Reachable() ? pressed.GetComponentInParent<Button>() : null;
            if (button != null && button.enabled && button.interactable && button.gameObject.activeInHierarchy)
                button.onClick.Invoke();
            pressed = null;
        }

        static bool Reachable()
        {
            return pressed != null && pressed.activeInHierarchy && EventSystem.current != null;
        }

        static void Send<T>(Vector2 delta, System.Func<T, System.Action<PointerEventData>> handler) where T : class
        {
            if (!Reachable()) return;
            T target = pressed.GetComponentInParent<T>();
            if (target == null) return;
            PointerEventData data = new PointerEventData(EventSystem.current);
            data.pointerId = 0;
            data.position = position;
            data.delta = delta;
            data.pressPosition = pressPosition;
            handler(target)(data);
        }
    }
}
