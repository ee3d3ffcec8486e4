// A stand-in for the Unity engine's API, written from what this project calls.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI component the user can interact with.
    /// </summary>
    public class Selectable : UIBehaviour
    {
        /// <summary>
        /// Whether the user can interact with it.
        /// </summary>
        [field: SerializeField]
        public bool interactable { get; set; } = true;

        /// <summary>
        /// Called when the pointer is pressed on it.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Called when the pointer enters it.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        /// <summary>
        /// Called when the pointer leaves it.
        /// </summary>
        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }

    /// <summary>
    /// A field that takes typed text.
    /// </summary>
    public class InputField : Selectable
    {
        /// <summary>
        /// Backing field of <see cref="text"/>.
        /// </summary>
        [SerializeField]
        private string textValue = "";

        /// <summary>
        /// Called with the new text whenever it changes.
        /// </summary>
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>
        /// The most characters typing can enter; 0 for no limit.
        /// </summary>
        [field: SerializeField]
        public int characterLimit { get; set; }

        /// <summary>
        /// The text; setting a new value calls <see cref="onValueChanged"/> with it.
        /// </summary>
        public string text
        {
            get => textValue;
            set
            {
                if (value == textValue) return;
                textValue = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// Stand-in's own: types the string a character at a time, as the keyboard handling does.
        /// </summary>
        public void Type(string input)
        {
            foreach (char character in input) Append(character);
        }

        /// <summary>
        /// Adds one typed character, unless the character limit is reached.
        /// </summary>
        protected virtual void Append(char input)
        {
            if (characterLimit > 0 && text.Length >= characterLimit) return;
            text += input;
        }
    }

    /// <summary>
    /// A text label.
    /// </summary>
    public class Text : UIBehaviour
    {
        /// <summary>
        /// The shown text.
        /// </summary>
        [field: SerializeField]
        public string text { get; set; }
    }

    /// <summary>
    /// A box that is on or off.
    /// </summary>
    public class Toggle : Selectable
    {
        /// <summary>
        /// Backing field of <see cref="isOn"/>.
        /// </summary>
        [SerializeField]
        private bool isOnValue;

        /// <summary>
        /// Called with the new state whenever it changes.
        /// </summary>
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>
        /// The state; setting a new value calls <see cref="onValueChanged"/> with it.
        /// </summary>
        public bool isOn
        {
            get => isOnValue;
            set
            {
                if (value == isOnValue) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>
    /// A scrolling view.
    /// </summary>
    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Stand-in's own: how far the view has scrolled.
        /// </summary>
        public float scrollPosition;

        /// <summary>
        /// Called when the mouse wheel turns over it; scrolls by the wheel's turn.
        /// </summary>
        public virtual void OnScroll(PointerEventData data) => scrollPosition += data.scrollDelta;
    }

    /// <summary>
    /// Holds the dropdown's event type.
    /// </summary>
    public class Dropdown : Selectable
    {
        /// <summary>
        /// Called with the index of a changed option.
        /// </summary>
        public class DropdownEvent : UnityEvent<int>
        {
        }
    }
}
