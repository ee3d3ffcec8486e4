using System.Collections.Generic;
using System.Linq;
using TordeTra.Unity.UI;
using UnityEngine;

/// <summary>
/// The engine's part for a ValidatedInputField: the scene that holds it, with an auto test, a manual
/// test and the objects shown on valid and on invalid, and a log of the events it fires.
/// </summary>
public class InputFieldScene
{
	public readonly ValidatedInputField Field;
	public readonly GameObject ValidMark;
	public readonly GameObject InvalidMark;
	public readonly List<string> Events = new List<string>();

	public InputFieldScene(bool showOnValid, bool showOnInvalid)
	{
		var form = new GameObject("Form");
		ValidMark = Child(form, "Valid mark");
		InvalidMark = Child(form, "Invalid mark");

		// Loaded as a scene is: the fields are set before the object wakes.
		var fieldObject = Child(form, "Name field");
		fieldObject.SetActive(false);
		Field = fieldObject.AddComponent<ValidatedInputField>();
		Field.characterLimit = 8;
		Field.showOnValid = showOnValid ? ValidMark : null;
		Field.showOnInvalid = showOnInvalid ? InvalidMark : null;
		fieldObject.SetActive(true);

		// What a form's own script adds at Awake: the auto tests, and a manual test, such as a name
		// that is checked as taken only on demand.
		Field.AddValidityTest(text => text.Length >= 3);
		Field.AddValidityTest(text => text.All(char.IsLetter));
		Field.AddManualValidityTest(text => text != "admin");

		Field.OnValid += () => Events.Add("OnValid");
		Field.OnInvalid += () => Events.Add("OnInvalid");
		Field.OnValidityChanged += valid => Events.Add("OnValidityChanged(" + valid + ")");
		Field.OnChangedPreVal += text => Events.Add("PreVal(" + text + ", IsValid " + Field.IsValid + ")");
		Field.OnChangedPostVal += text => Events.Add("PostVal(" + text + ", IsValid " + Field.IsValid + ")");
		Field.OnHitCharacterLimit += () => Events.Add("OnHitCharacterLimit");
	}

	/// <summary>
	/// The names of the shown marks, of those the field was given.
	/// </summary>
	public string Shown
	{
		get
		{
			return string.Join(", ", new[] { ValidMark, InvalidMark }.Where(o => o.activeSelf).Select(o => o.name));
		}
	}

	/// <summary>
	/// The field's state on one line, and the events since the last report.
	/// </summary>
	public string Report()
	{
		var report = string.Format(
			"text '{0}' IsValid {1} | auto [{2}] manual [{3}] | shown: {4}\n    events: {5}",
			Field.text,
			Field.IsValid,
			string.Join(", ", Field.AutoTestResults),
			string.Join(", ", Field.ManualTestResults),
			Shown,
			string.Join(", ", Events));
		Events.Clear();
		return report;
	}

	/// <summary>
	/// A new object under the parent, as a scene's tree holds it; the dropdown's scene builds with it too.
	/// </summary>
	internal static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
}
