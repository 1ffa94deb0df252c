// Stand-in for Unity's UI and event namespaces (UnityEngine.UI, UnityEngine.EventSystems): the
// components hold their one value each, and the host makes the pointer events a touch would.

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class InputField : Component
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
