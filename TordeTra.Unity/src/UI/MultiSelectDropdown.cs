using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using JetBrains.Annotations;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TordeTra.Unity.UI
{
    /// <summary>
    /// The dropdown for the multiple selection dropdown.
    /// </summary>
    public class MultiSelectDropdown : Selectable, ICancelHandler, IPointerClickHandler, ISubmitHandler
    {
        #region Serialized Properties
        
        [SerializeField]
        private Text captionText;
        
        [SerializeField]
        private Text optionText;
        
        [SerializeField]
        private RectTransform optionTemplate;
        
        [SerializeField]
        private RectTransform dropdown;
        
        [SerializeField]
        private RectTransform dropdownContent;

        [SerializeField]
        private string[] startingOptions;
        
        [SerializeField]
        private Dropdown.DropdownEvent onValueChanged;
        
        #endregion

        #region Private Variables
        
        /// <summary>
        /// Scroll rect for the dropdown's content, specified on serialize.
        /// </summary>
        private ScrollRect dropdownScrollRect;

        /// <summary>
        /// Default caption text, used when no options are selected.
        /// </summary>
        private string defaultCaptionText;

        /// <summary>
        /// Whether the pointer is over the dropdown (used for closing on a click off the dropdown).
        /// </summary>
        private bool pointerOver;
        
        #endregion

        #region Properties & Private Getters

        /// <summary>
        /// Caption text label
        /// </summary>
        public Text CaptionText => captionText;

        /// <summary>
        /// Content text
        /// </summary>
        public Text OptionText => optionText;

        /// <summary>
        /// Template for each option
        /// </summary>
        public RectTransform OptionTemplate => optionTemplate;

        /// <summary>
        /// Dropdown parent object
        /// </summary>
        public RectTransform Dropdown => dropdown;

        /// <summary>
        /// Dropdown content parent
        /// </summary>
        public RectTransform DropdownContent => dropdownContent;

        /// <summary>
        /// Internal collection of options 
        /// </summary>
        protected List<MsdOption> Options { get; } = new List<MsdOption>();

        /// <summary>
        /// Fired when the value changes with the selected options
        /// </summary>
        public Dropdown.DropdownEvent OnValueChanged => onValueChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the options of the dropdown.
        /// </summary>
        /// <returns>
        ///     Array of all options.
        /// </returns>
        [NotNull]
        public MsdOption[] GetOptions()
        {
            // Returns a copy, so adding to or clearing the returned array leaves the dropdown's
            // own list untouched.
            return Options.ToArray();
        }
        
        /// <summary>
        /// Sets the dropdown's shown state to the provided
        /// <see cref="show"/> value.
        /// </summary>
        /// <param name="show">
        ///     Wether the content should be shown or not.
        /// </param>
        public void SetShown(bool show)
        {
            // Only the dropdown panel is toggled; the caption and this selectable stay active.
            Dropdown.gameObject.SetActive(show);
        }

        /// <summary>
        /// Adds the specified string value as an option.
        /// </summary>
        /// <param name="value">
        ///     <see cref="string"/> to use as the option.
        /// </param>
        public void AddOption(string value)
        {
            //Instantiate option instance with text
            MsdOption instance =
                Instantiate(OptionTemplate, DropdownContent, false)
                    .gameObject
                    .AddComponent<MsdOption>();
            // Initialize activates the copy before reading its Toggle and Text, because the
            // template itself is switched off in InGameAwake.
            instance.Initialize(value);
            
            //Add event triggers
            AddEvents(instance.gameObject);

            //Make instance change refresh this dropdown
            instance.ChangedEvent += optionName =>
            {
                // The caption is rebuilt before listeners hear of the change, so handlers of
                // OnValueChanged read the new caption.
                RefreshDisplay();
                // The index is found by text, so with duplicate option texts it is always the
                // first match; with no match it is -1.
                OnOptionChanged(Options.FindIndex(o => o.Text == optionName));
            };
            
            //Name instance
            instance.name = $"Item {Options.Count} ({value})";
            
            //Add it to generated options and refresh the display
            Options.Add(instance);
            // The new option counts toward the caption at once if its toggle starts on.
            RefreshDisplay();
        }

        /// <summary>
        /// Sets the options to the sepcified collection of <see cref="string"/>.
        /// <b>Overrides previous settings!</b>
        /// </summary>
        /// <param name="newOptions">
        ///     Options to use.
        /// </param>
        public void SetOptions([NotNull] IEnumerable<string> newOptions)
        {
            // Old option objects are destroyed first; Destroy is deferred by Unity, but they are
            // already gone from Options, so the caption ignores them.
            ClearOptions();
            // Each AddOption refreshes the caption too, so n options cost n+1 refreshes here.
            foreach (string value in newOptions) AddOption(value);
            // Needed when newOptions is empty, so the caption falls back to the default text.
            RefreshDisplay();
        }

        /// <summary>
        /// Clears out all options from the dropdown and destroys all instances.
        /// </summary>
        public virtual void ClearOptions()
        {
            // Destroy only takes effect at the end of the frame, so the list is cleared separately
            // rather than relying on destruction.
            foreach (MsdOption option in Options) Destroy(option.gameObject);
            Options.Clear();
            RefreshDisplay();
        }

        /// <summary>
        /// Refreshes the <see cref="CaptionText"/> with the selected values.
        /// Does not change the values of the selected options but instead 
        /// only changes what is displayed on the dropdown in it's current state.
        /// </summary>
        public void RefreshDisplay()
        {
            //Get selected options
            List<MsdOption> selected = Options.Where(t => t.Selected).ToList();
            
            //Nothing selected, reset to default
            if (selected.Count == 0)
            {
                // Holds whatever caption text was set up when InGameAwake ran; before that it is
                // null.
                CaptionText.text = defaultCaptionText;
                return;
            }
            
            //At least one option is selected
            RefreshDisplay(selected);
        }
        #endregion
        #region Event Handler Implementations
        
        /// <inheritdoc />
        public void OnPointerClick(PointerEventData eventData)
        {
            // Clicks toggle the panel open and shut; a non-interactable dropdown ignores them.
            if (interactable) SetShown(!Dropdown.gameObject.activeSelf);
        }

        /// <inheritdoc />
        public void OnSubmit(BaseEventData eventData)
        {
            // Submit and cancel both only close the panel and change no selection.
            SetShown(false);
        }

        /// <inheritdoc />
        public void OnCancel(BaseEventData eventData)
        {
            SetShown(false);
        }

        /// <inheritdoc />
        public override void OnPointerDown(PointerEventData eventData)
        {
            // Set on press as well as on enter, so a press that lands without an enter event still
            // counts as over the dropdown when Update checks it.
            pointerOver = true;
            base.OnPointerDown(eventData);
        }

        /// <inheritdoc />
        public override void OnPointerEnter(PointerEventData eventData)
        {
            pointerOver = true;
            base.OnPointerEnter(eventData);
        }

        /// <inheritdoc />
        public override void OnPointerExit(PointerEventData eventData)
        {
            // Exiting the dropdown itself clears the flag even if the pointer moved onto a child;
            // the child's own PointerEnter trigger sets it back.
            pointerOver = false;
            base.OnPointerExit(eventData);
        }
        
        #endregion
        #region Unity Lifecycle Methods
        
        /// <inheritdoc />
        protected override void Awake()
        {
            // The base selectable always sets up, in edit mode too; the game setup below runs only
            // in players or in play mode.
            base.Awake();

            if (!Application.isEditor || Application.isPlaying) InGameAwake();
        }

        /// <summary>
        /// Actual code that runs on awake while playing in editor or standalone.
        /// </summary>
        protected virtual void InGameAwake()
        {
            //Disable option template if it's been specified
            if (OptionTemplate) OptionTemplate.gameObject.SetActive(false);
            
            //Set default caption text
            if (CaptionText) defaultCaptionText = CaptionText.text;

            //If dropdown is given, set it off screen
            if (Dropdown)
            {
                // The panel starts closed, whatever state it was saved in.
                Dropdown.gameObject.SetActive(false);
                // Needed before any option is added, because every scroll trigger forwards to this
                // ScrollRect.
                dropdownScrollRect = Dropdown.GetComponentInChildren<ScrollRect>();
                // Swaps the caption to the default text when nothing is selected, which is always
                // the case here as no options exist yet.
                RefreshDisplay();
            }
            
            //Attach events to all selectables in children
            Selectable[] dontInclude = {this, OptionTemplate?.GetComponent<Selectable>()};
            // Includes inactive children so the closed panel's parts get hover tracking too; this
            // object and the template are skipped, and options get their triggers in AddOption
            // instead.
            foreach (Selectable selectable in GetComponentsInChildren<Selectable>(true).Distinct()
                .Where(s => !dontInclude.Contains(s))
            ) AddEvents(selectable.gameObject);

            //Set initial options
            if (startingOptions != null && startingOptions.Length > 0) SetOptions(startingOptions);
        }

        /// <summary>
        /// Used to update the display when multiple options are selected.
        /// </summary>
        /// <param name="selected">
        ///     All options selected.
        /// </param>
        protected virtual void RefreshDisplay([NotNull] IEnumerable<MsdOption> selected)
        {
            // Selected texts are joined with one space, e.g. "Red" and "Blue" give "Red Blue".
            StringBuilder displayText = new StringBuilder();
            foreach (MsdOption option in selected)
            {
                displayText.Append(option.Text);
                displayText.Append(' ');
            }
            // Cuts the trailing space; this needs at least one selected option, since an empty
            // builder would give a length of -1.
            CaptionText.text = displayText.ToString(0, displayText.Length - 1);
        }
        
        /// <summary>
        /// Called upon an option being changed, invokes the value changed event by default.
        /// Inheritors should call the base on their implementation.
        /// </summary>
        /// <param name="option">
        ///     The index of the option that was changed.
        /// </param>
        protected virtual void OnOptionChanged(int option)
        {
            // The argument is the index of the option that changed, not its state or how many are
            // selected.
            OnValueChanged?.Invoke(option);
        }
        
        /// <summary>
        /// Closes the dropdown when the mouse is pressed while the pointer is not over it.
        /// </summary>
        private void Update()
        {
            // Clicking anywhere with the panel open and the pointer not over the dropdown or its
            // parts closes it.
            if (!Application.isEditor || Application.isPlaying)
            {
                if (Input.GetMouseButtonDown(0) && Dropdown.gameObject.activeSelf && !pointerOver)
                {
                    Dropdown.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Adds necessary event handler implementations to the specified game object.
        /// </summary>
        /// <param name="obj">
        ///     The object to apply event trigger and scroll handler implementations to.
        /// </param>
        private void AddEvents([NotNull] GameObject obj)
        {
            // A new EventTrigger is added on each call; it takes the object's pointer events,
            // which is why hover and scroll are wired up by hand here.
            EventTrigger objectEvents = obj.AddComponent<EventTrigger>();

            //Set pointer over when pointer enters
            EventTrigger.Entry setPointerOver = new EventTrigger.Entry {eventID = EventTriggerType.PointerEnter};
            setPointerOver.callback.AddListener(data => pointerOver = true);
            objectEvents.triggers.Add(setPointerOver);

            //Set pointer not over when pointer exits
            EventTrigger.Entry setNotPointerOver = new EventTrigger.Entry {eventID = EventTriggerType.PointerExit};
            setNotPointerOver.callback.AddListener(data => pointerOver = false);
            objectEvents.triggers.Add(setNotPointerOver);

            //Make mouse wheel scroll act normally by manually calling OnScroll
            EventTrigger.Entry manualOnScroll = new EventTrigger.Entry {eventID = EventTriggerType.Scroll};
            // The trigger catches scroll events over options, so they are passed on to the panel's
            // ScrollRect to keep the wheel scrolling the list.
            manualOnScroll.callback.AddListener(data => dropdownScrollRect.OnScroll((PointerEventData) data));
            objectEvents.triggers.Add(manualOnScroll);
        }
        
        #endregion

        #region Types
        
        /// <summary>
        /// Represents a single option in the dropdown.
        /// </summary>
        public class MsdOption : MonoBehaviour
        {
            /// <summary>
            /// Set in Initialize; the option is unusable before that.
            /// </summary>
            private Text nameText;
            private Toggle toggle;
            
            #region Properties & Public Getters
            
            /// <summary>
            /// Event for when the selection status changes
            /// </summary>
            public event UnityAction<string> ChangedEvent;
            
            /// <summary>
            /// The option's {selected, text} data as a <see cref="MsdOptionData"/> instance.
            /// </summary>
            [NotNull]
            public MsdOptionData Data => new MsdOptionData(toggle.isOn, nameText.text);
            
            /// <summary>
            /// State of selection for this option.
            /// </summary>
            public bool Selected
            {
                get => toggle.isOn;
                set => toggle.isOn = value;
            }

            /// <summary>
            /// Text of this option.
            /// </summary>
            public string Text
            {
                get => nameText.text;
                private set => nameText.text = value;
            }
            
            #endregion

            /// <summary>
            /// The first Toggle and first Text found in the copy are used, so the template's layout
            /// decides which ones these are.
            /// </summary>
            internal void Initialize(string text)
            {
                //Make sure we are actually active
                gameObject.SetActive(true);

                //Grab references
                toggle = GetComponentInChildren<Toggle>();
                // The first Text found in children is the label; a Text inside the Toggle that
                // comes first would be picked instead.
                nameText = GetComponentInChildren<Text>();
                
                //Set intial values
                Text = text;
                
                //Events
                toggle.onValueChanged.AddListener(value => ChangedEvent?.Invoke(nameText.text));
            }
        }
        
        /// <summary>
        /// Stores the selected state and text of an option.
        /// </summary>
        public class MsdOptionData
        {
            internal MsdOptionData(bool selected, string text)
            {
                Selected = selected;
                Text = text;
            }

            #region Properties & Public Getters

            /// <summary>
            /// The selected state of the option at the time that this data was recorded.
            /// </summary>
            public bool Selected { get; }

            /// <summary>
            /// The text of the option.
            /// </summary>
            public string Text { get; }
            
            #endregion
        }
        #endregion
    }
}
