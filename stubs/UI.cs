// Stands in for Unity's UnityEngine.UI and UnityEngine.EventSystems: only the members that the game's scripts call.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        /// <summary>
        /// Starts null here; Unity's Text starts with an empty string.
        /// </summary>
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
