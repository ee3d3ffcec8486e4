using System;
using System.Linq;
using TordeTra.Unity.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace TordeTra.Unity.UI
{
    /// <summary>
    /// Validated, color coded input field.
    /// </summary>
    public class ValidatedInputField : ValidatedInputFieldBase<Predicate<string>>
    {
        /// <summary>
        /// Call this to run an automatic validity check manually and get the result.
        /// </summary>
        /// <returns>
        /// Validity according to this and the result of manual testing.
        /// </returns>
        public bool UpdateValidity()
        {
            // Both test sets are run, with no short circuit, so every result list is brought up to
            // date.
            bool autoResult = RunAutoValidity(),
                manualResult = RunManualValidity();

            IsValid = autoResult && manualResult;

            return IsValid;
        }

        /// <summary>
        /// Updates the manual tests.
        /// </summary>
        /// <returns>
        /// True if all tests are passing when manually checking.
        /// </returns>
        public bool UpdateManualValidity()
        {
            // With no manual tests, IsValid is left as it was.
            if (manualValidityTests.Count > 0)
                IsValid = RunManualValidity() && autoTestResults.All(r => r);

            return IsValid;
        }

        /// <summary>
        /// Runs manual validity tests. Stores the results in the <see cref="manualTestResults"/>.
        /// </summary>
        /// <returns>
        /// True if all manual tests passed.
        /// </returns>
        private bool RunManualValidity()
        {
            // Recorded so LastManualResult can tell whether the manual results still match the
            // current text.
            LastManualValue = text;

            bool valid = true;

            for (int i = 0; i < manualValidityTests.Count; i++)
            {
                // Results are stored by position, matching the order tests were added.
                manualTestResults[i] = manualValidityTests[i](text);
                valid = valid && manualTestResults[i];
            }
            return valid;
        }
    }
}
