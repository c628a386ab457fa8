// Stand-in for Unity's UI, events, event system with its physics raycaster, and scene manager
// (UnityEngine.UI, .Events, .EventSystems, .SceneManagement), not Unity's code. UI elements are
// plain data; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() { listeners.ToList().ForEach(listener => listener()); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>A click reaches only an active, enabled, interactable button.</summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && enabled && interactable)
            {
                Engine.Guard(onClick.Invoke);
            }
        }
    }

    public class Slider : Selectable { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution;
        public float referencePixelsPerUnit = 100f;
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData data); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    /// <summary>
    /// In the place of the EventSystem and its physics raycaster: a press goes to the nearest enabled
    /// BoxCollider under the screen point, and that object gets the moves and the release.
    /// </summary>
    public static class PointerInput
    {
        static GameObject pressed;
        static bool dragging;
        static readonly PointerEventData data = new PointerEventData();

        public static void Down(Vector2 screenPosition)
        {
            data.position = screenPosition;
            dragging = false;
            Camera camera = Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
            pressed = camera is null ? null : Object.FindObjectsOfType<BoxCollider>()
                .Where(c => c.enabled && Contains(c, camera.ScreenToWorldPoint(screenPosition)))
                .OrderBy(c => c.transform.position.z + c.center.z * c.transform.lossyScale.z)
                .Select(c => c.gameObject).FirstOrDefault();
            Send<IPointerDownHandler>(handler => handler.OnPointerDown(data));
        }

        public static void Move(Vector2 screenPosition)
        {
            data.position = screenPosition;
            if (!dragging && pressed != null)
            {
                dragging = true;
                // The first Move after a press begins a drag; Unity's EventSystem waits until the
                // pointer has moved past its drag threshold in pixels.
                Send<IBeginDragHandler>(handler => handler.OnBeginDrag(data));
            }
            Send<IDragHandler>(handler => handler.OnDrag(data));
        }

        public static void Up()
        {
            // No click is sent on release; Unity's EventSystem would call OnPointerClick on the
            // pressed object when the pointer is released over it.
            Send<IPointerUpHandler>(handler => handler.OnPointerUp(data));
            if (dragging)
            {
                Send<IEndDragHandler>(handler => handler.OnEndDrag(data));
            }
            pressed = null;
        }

        static bool Contains(BoxCollider collider, Vector3 point)
        {
            Vector3 scale = collider.transform.lossyScale;
            Vector3 center = collider.transform.position + Vector3.Scale(collider.center, scale);
            // Only x and y are tested, against an unrotated box; Unity's physics raycaster casts a
            // ray from the camera against the collider's full 3D box.
            return Math.Abs(point.x - center.x) <= Math.Abs(collider.size.x * scale.x) / 2f
                && Math.Abs(point.y - center.y) <= Math.Abs(collider.size.y * scale.y) / 2f;
        }

        static void Send<T>(Action<T> action)
        {
            if (pressed != null && pressed.activeInHierarchy)
            {
                pressed.GetComponents<T>().ToList().ForEach(handler => Engine.Guard(() => action(handler)));
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>What Unity would read from a scene file: the builder makes the scene's objects.</summary>
        public static void RegisterScene(string sceneName, Action builder) { Engine.sceneBuilders[sceneName] = builder; }

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
    }
}
