using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace TordeTra.Unity.UI.Base
{
    /// <summary>
    /// Base class of validated input fields.
    /// </summary>
    public abstract class ValidatedInputFieldBase<T> : InputField
    {
        internal ValidatedInputFieldBase()
        {
        }

        /// <summary>
        /// Called when the field becomes valid
        /// </summary>
        public event Action OnValid;

        /// <summary>
        /// Called when the field becomes invalid
        /// </summary>
        public event Action OnInvalid;

        /// <summary>
        /// Called when validity changes.
        /// </summary>
        public event Action<bool> OnValidityChanged;

        /// <summary>
        /// Called when the field's text reaches the character limit.
        /// </summary>
        public event Action OnHitCharacterLimit;

        /// <summary>
        /// Called directly before the value is changed.
        /// </summary>
        public event Action<string> OnChangedPreVal;

        /// <summary>
        /// Called directly after the value is changed.
        /// </summary>
        public event Action<string> OnChangedPostVal;

        /// <summary>
        /// Adds a validity test to be run every time the field's value is changed.
        /// </summary>
        /// <param name="test">
        ///     The test to run.
        /// </param>
        public virtual void AddValidityTest(Predicate<string> test)
        {
            // Every test gets a result slot starting at true, so the two lists always keep the
            // same length and index.
            autoValidityTests.Add(test);
            autoTestResults.Add(true);
        }

        /// <summary>
        /// Adds a validity test to be run only when requested.
        /// </summary>
        /// <param name="test">
        ///     The test to run.
        /// </param>
        public virtual void AddManualValidityTest(T test)
        {
            manualValidityTests.Add(test);
            manualTestResults.Add(true);
        }

        /// <summary>
        /// Runs auto validity tests manually and updates the <see cref="IsValid"/>
        /// property to match the result.
        /// </summary>
        public bool UpdateAutoValidity()
        {
            // With no auto tests, IsValid is left as it was, even if the manual results are out of
            // date.
            if (autoValidityTests.Count > 0)
                IsValid = RunAutoValidity() && LastManualResult;
            
            return IsValid;
        }

        /// <summary>
        /// Is the field currently valid?
        /// </summary>
        public bool IsValid
        {
            get => isValid;
            protected set
            {
                // Events fire only on a real change of state.
                if (value == isValid) return;
                
                isValid = value;
                if (isValid) OnValid?.Invoke();
                else OnInvalid?.Invoke();
                OnValidityChanged?.Invoke(isValid);
            }
        }
        
        /// <summary>
        /// Collection of the results of all automatic test runs.
        /// </summary>
        public ResultsCollection AutoTestResults { get; private set; }

        /// <summary>
        /// Collection of the results of manually testing. Manual tests are run either
        /// automatically at Start, or when the <see cref="UpdateManualValidity"/>
        /// method is called on instance.
        /// </summary>
        public ResultsCollection ManualTestResults { get; private set; }

        /// <summary>
        /// Last value that was input manually
        /// </summary>
        public string LastManualValue { get; protected set; }

        /// <summary>
        /// Was the value when manually tested valid?
        /// </summary>
        private bool LastManualResult =>
            text != LastManualValue || manualTestResults.All(r => r);

        /// <summary>
        /// Optional <see cref="GameObject"/> that is shown when field is valid.
        /// </summary>
        public GameObject showOnValid;

        /// <summary>
        /// Optional <see cref="GameObject"/> that is shown when field is invalid.
        /// </summary>
        public GameObject showOnInvalid;
        
        /// <summary>
        /// Internal list of methods to test validity.
        /// </summary>
        private readonly List<Predicate<string>> autoValidityTests =
            new List<Predicate<string>>();

        /// <summary>
        /// Collection of results of automatic tests.
        /// </summary>
        protected readonly List<bool> autoTestResults = new List<bool>();

        /// <summary>
        /// Internal list of methods to test validity.
        /// </summary>
        protected readonly List<T> manualValidityTests =
            new List<T>();

        /// <summary>
        /// Collection of results of manual test.
        /// </summary>
        protected readonly List<bool> manualTestResults = new List<bool>();

        /// <summary>
        /// Backing field of <see cref="IsValid"/>.
        /// </summary>
        private bool isValid = true;
        
        /// <inheritdoc />
        protected override void Awake()
        {
            base.Awake();

            if (!Application.isEditor || Application.isPlaying) InGameAwake();
        }

        /// <inheritdoc />
        protected override void Start()
        {
            base.Start();
            
            if (!Application.isEditor || Application.isPlaying) InGameStart();
        }

        /// <summary>
        /// Actual awake behaviour while playing in editor or standalone.
        /// </summary>
        protected virtual void InGameAwake()
        {
            //Set up result collections
            AutoTestResults = new ResultsCollection(autoTestResults);
            // These wrap the live lists, so they show later results without being rebuilt.
            ManualTestResults = new ResultsCollection(manualTestResults);

            //Execute OnValueChanged when value changes
            onValueChanged.AddListener(OnValueChanged);
        }
        
        /// <summary>
        /// Actual start behaviour while playing in editor or standalone.
        /// </summary>
        protected virtual void InGameStart()
        {
            //Set validity object toggles
            if (showOnValid && showOnInvalid)
            {
                OnValidityChanged += value =>
                {
                    showOnValid.SetActive(value);
                    showOnInvalid.SetActive(!value);
                };
            }
            else if (showOnValid)
            {
                OnValidityChanged += value =>
                {
                    showOnValid.SetActive(value);
                };
            }
            else if (showOnInvalid)
            {
                OnValidityChanged += value =>
                {
                    showOnInvalid.SetActive(!value);
                };
            }
            
            //Find out if input is valid to start
            bool valid = RunAutoValidity() && LastManualResult;
            
            //Make sure OnValid/OnInvalid methods are executed first time at open
            //this is a workaround to get the getter for IsValid to update first time also
            isValid = !valid;
            
            //Set initial validity, invoking OnValid/OnInvalid will work first time this way
            IsValid = valid;
        }

        /// <inheritdoc />
        protected override void Append(char input)
        {
            //When hit the character limit call the event
            if (characterLimit > 0 && text.Length >= characterLimit) OnHitCharacterLimit?.Invoke();
            
            //Call base
            base.Append(input);
        }

        /// <summary>
        /// Method that is run when <see cref="InputField.onValueChanged"/> event is called.
        /// </summary>
        /// <param name="value">
        ///     Input of the invoking field.
        /// </param>
        protected virtual void OnValueChanged(string value)
        {
            //Pre change events
            OnChangedPreVal?.Invoke(value);
            
            //Update automatic validity test results
            UpdateAutoValidity();
            
            //Post change events
            OnChangedPostVal?.Invoke(value);
        }

        /// <summary>
        /// Runs auto validity tests and stores the results in
        /// the <see cref="autoTestResults"/> field.
        /// </summary>
        protected bool RunAutoValidity()
        {
            bool valid = true;

            for (int i = 0; i < autoValidityTests.Count; i++)
            {
                // A test that throws stops the loop and leaves later results from the earlier run.
                autoTestResults[i] = autoValidityTests[i](text);
                valid = valid && autoTestResults[i];
            }

            return valid;
        }

        /// <summary>
        /// Class for a collection of results that protects access using an <see cref="IList{bool}"/>.
        /// </summary>
        public sealed class ResultsCollection : IList<bool>
        {
            internal ResultsCollection(List<bool> list)
            {
                this.list = list;
            }
            
            /// <summary>
            /// The number of tests in the collection.
            /// </summary>
            public int Count => list.Count;

            /// <summary>
            /// Gets the test result for the specified index.
            /// </summary>
            /// <param name="index">
            /// The index of the result
            /// </param>
            /// <exception cref="ArgumentOutOfRangeException">
            /// The index is less than 0 or greater than the number of results in the collection.
            /// </exception>
            public bool this[int index]
            {
                get => list[index];
                // Writes go straight to the field's own list, so callers can overwrite stored
                // results.
                set => list[index] = value;
            }
            
            /// <inheritdoc />
            public IEnumerator<bool> GetEnumerator() => list.GetEnumerator();
            
            /// <inheritdoc />
            IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();

            /// <inheritdoc />
            void ICollection<bool>.Add(bool item) => list.Add(item);

            /// <inheritdoc />
            void ICollection<bool>.Clear() => list.Clear();
            
            /// <inheritdoc />
            bool ICollection<bool>.Contains(bool item) => list.Contains(item);

            /// <inheritdoc />
            void ICollection<bool>.CopyTo(bool[] array, int arrayIndex) => list.CopyTo(array, arrayIndex);

            /// <inheritdoc />
            bool ICollection<bool>.Remove(bool item) => list.Remove(item);

            /// <inheritdoc />
            bool ICollection<bool>.IsReadOnly => ((ICollection<bool>) list).IsReadOnly;

            /// <inheritdoc />
            int IList<bool>.IndexOf(bool item) => list.IndexOf(item);

            /// <inheritdoc />
            void IList<bool>.Insert(int index, bool item) => list.Insert(index, item);

            /// <inheritdoc />
            void IList<bool>.RemoveAt(int index) => list.RemoveAt(index);

            /// <summary>
            /// The results of the collection.
            /// </summary>
            private readonly List<bool> list;
        }
    }
}
