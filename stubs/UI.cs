// A stand-in for the Unity engine: the parts of its UI, event system, scene manager and TextMesh Pro that src/ calls.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color32 color = new Color32(255, 255, 255, 255);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag;
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene asked for; the engine's part loads it at the end of the frame.
        public static int? requested;
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}

namespace TMPro
{
    public class TMP_Text : Component { }
}
