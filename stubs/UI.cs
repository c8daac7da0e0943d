// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems
// and CanvasGroup): widgets that keep their values, events that call their listeners, and the
// pointer: a click or press reaches only what a player could touch.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T value);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (var call in listeners.ToList()) call(); }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T value) { foreach (var call in listeners.ToList()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        [SerializeField] float current;
        public float minValue = 0, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Clamped to minValue..maxValue; a change calls onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp(value, minValue, maxValue);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    /// <summary>What the player's finger reaches on the screen.</summary>
    public static class EventSystem
    {
        /// <summary>Active, and no CanvasGroup above it has blocksRaycasts off.</summary>
        public static bool Reaches(GameObject target)
        {
            if (!target || !target.activeInHierarchy) return false;
            for (var t = target.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.blocksRaycasts) return false;
            return true;
        }

        /// <summary>
        /// Unity's EventSystem is a component that raycasts from the pointer position, so a
        /// covering graphic can catch the click; this static Click goes straight to the given
        /// button and checks only Reaches, interactable and enabled.
        /// </summary>
        public static bool Click(UI.Button button)
        {
            if (!Reaches(button.gameObject) || !button.interactable || !button.enabled) return false;
            button.onClick.Invoke();
            return true;
        }

        /// <summary>
        /// Unity's ExecuteEvents passes a press up the parents to the first one with a handler;
        /// here only handlers on the target itself are called.
        /// </summary>
        public static void PointerDown(GameObject target)
        {
            if (Reaches(target))
                foreach (var handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        }

        public static void PointerUp(GameObject target)
        {
            if (Reaches(target))
                foreach (var handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
        }
    }
}
