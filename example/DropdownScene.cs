using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TordeTra.Unity.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part for a MultiSelectDropdown: the scene that holds it, and the event system's
/// delivery of clicks, pointer moves, wheel turns and mouse presses.
/// </summary>
public class DropdownScene
{
	public readonly MultiSelectDropdown Dropdown;
	public readonly GameObject Panel;
	public readonly ScrollRect ScrollRect;
	public readonly List<int> Changed = new List<int>();

	public DropdownScene(params string[] startingOptions)
	{
		// Loaded as a scene is: the serialized fields are set before the object wakes.
		var root = new GameObject("Colours");
		root.SetActive(false);
		var caption = InputFieldScene.Child(root, "Caption").AddComponent<Text>();
		caption.text = "Pick colours";
		Panel = InputFieldScene.Child(root, "Panel");
		ScrollRect = Panel.AddComponent<ScrollRect>();
		var content = InputFieldScene.Child(Panel, "Content");
		var template = InputFieldScene.Child(content, "Option template");
		template.AddComponent<Toggle>();
		InputFieldScene.Child(template, "Label").AddComponent<Text>();

		Dropdown = root.AddComponent<MultiSelectDropdown>();
		Serialize("captionText", caption);
		Serialize("optionTemplate", template.transform);
		Serialize("dropdown", Panel.transform);
		Serialize("dropdownContent", content.transform);
		Serialize("startingOptions", startingOptions);
		Serialize("onValueChanged", new Dropdown.DropdownEvent());
		Dropdown.OnValueChanged.AddListener(Changed.Add);
		root.SetActive(true);
	}

	public MultiSelectDropdown.MsdOption Option(int index)
	{
		return Dropdown.GetOptions()[index];
	}

	public void Click()
	{
		Dropdown.OnPointerClick(new PointerEventData());
	}

	public void PointerEnter(Component target)
	{
		target.GetComponent<Selectable>()?.OnPointerEnter(new PointerEventData());
		target.GetComponent<EventTrigger>()?.OnPointerEnter(new PointerEventData());
	}

	public void PointerExit(Component target)
	{
		target.GetComponent<Selectable>()?.OnPointerExit(new PointerEventData());
		target.GetComponent<EventTrigger>()?.OnPointerExit(new PointerEventData());
	}

	public void Scroll(Component target, float turn)
	{
		target.GetComponent<EventTrigger>().OnScroll(new PointerEventData { scrollDelta = turn });
	}

	/// <summary>
	/// Presses the mouse button and runs the frame that sees it.
	/// </summary>
	public void PressMouse()
	{
		Input.PressMouseButton(0);
		Engine.RunFrame();
	}

	/// <summary>
	/// The caption, whether the panel is open, the options with their Data, and the indexes passed to
	/// OnValueChanged since the last report.
	/// </summary>
	public string Report()
	{
		var report = string.Format(
			"caption '{0}' open {1} | {2} | OnValueChanged [{3}]",
			Dropdown.CaptionText.text,
			Panel.activeSelf,
			string.Join(", ", Dropdown.GetOptions().Select(o => string.Format("{0}: {1} {2}", o.name, o.Data.Text, o.Data.Selected))),
			string.Join(", ", Changed));
		Changed.Clear();
		return report;
	}

	private void Serialize(string field, object value)
	{
		typeof(MultiSelectDropdown).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Dropdown, value);
	}
}
