// Stand-in for Unity's engine (UnityEngine), not rebuilt: UI elements, events and the event
// system's selection.
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Selectable : MonoBehaviour
    {
        /// <summary>Whether the pointer highlights it.</summary>
        public bool isPointerInside { get; private set; }

        public void OnPointerEnter(PointerEventData eventData) => isPointerInside = true;

        public void OnPointerExit(PointerEventData eventData) => isPointerInside = false;
    }

    public class Slider : Selectable
    {
        private float m_Value;

        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Raises onValueChanged when it changes.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                if (m_Value == value) return;
                // Nothing is clamped here. Unity's Slider keeps value between minValue and
                // maxValue (0 to 1 unless set), so a value such as -5 is kept here but Unity would
                // clamp it.
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable { }

    public class Button : Selectable { }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IDeselectHandler
    {
        void OnDeselect(BaseEventData eventData);
    }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData { }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public bool alreadySelecting { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        private void Awake() => current = this;

        /// <summary>Tells the previous selection's IDeselectHandlers, then selects; refused while a selection is under way.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (alreadySelecting || selected == currentSelectedGameObject) return;
            alreadySelecting = true;
            foreach (IDeselectHandler handler in currentSelectedGameObject?.components.OfType<IDeselectHandler>().ToList() ?? new())
            {
                handler.OnDeselect(new BaseEventData());
            }
            // Unity also sends OnSelect to the new selection's ISelectHandlers. Here the newly
            // selected object is told nothing.
            currentSelectedGameObject = selected;
            alreadySelecting = false;
        }
    }
}
