/*
 * Drives the multi-select dropdown through a DropdownScene. The tests check the option list and
 * option names, the caption, the indices reported on change, and when the options panel opens and
 * closes. Option(i) gives the scene's i-th option object, Click, PressMouse, PointerEnter,
 * PointerExit and Scroll send input, and Changed records reported indices. Each test builds its
 * own scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TordeTra.Tests
{
	/// <summary>
	/// Runs the dropdown in the example's scene, which plays the engine's part.
	/// </summary>
	public class MultiSelectDropdownTests
	{
		/// <summary>
		/// Reads each option's text in list order.
		/// </summary>
		private static string[] Texts(DropdownScene scene)
		{
			return scene.Dropdown.GetOptions().Select(o => o.Data.Text).ToArray();
		}

		[Fact]
		public void OptionsStartAfterAwakeAndChange()
		{
			var scene = new DropdownScene("Red", "Green", "Blue");
			Assert.Equal(new[] { "Red", "Green", "Blue" }, Texts(scene));
			// Each option object is named "Item <index> (<text>)", so Green at index 1 is "Item 1
			// (Green)".
			Assert.Equal("Item 1 (Green)", scene.Option(1).name);
			Assert.False(scene.Option(1).Data.Selected);

			scene.Option(1).Selected = true;
			Assert.True(scene.Option(1).Data.Selected);
			scene.Dropdown.AddOption("Teal");
			Assert.Equal("Item 3 (Teal)", scene.Option(3).name);
			// GetOptions returns a copy: setting one of its entries to null leaves the dropdown's
			// own option in place.
			var copy = scene.Dropdown.GetOptions();
			copy[0] = null;
			Assert.NotNull(scene.Option(0));

			var old = scene.Option(0);
			scene.Dropdown.SetOptions(new[] { "Small", "Large" });
			Assert.Equal(new[] { "Small", "Large" }, Texts(scene));
			Assert.Equal("Item 0 (Small)", scene.Option(0).name);
			// The replaced option now converts to false, so SetOptions discards the old option
			// objects instead of reusing them.
			Assert.False(old);

			scene.Dropdown.ClearOptions();
			Assert.Empty(scene.Dropdown.GetOptions());
			// A scene built with no texts starts with no options.
			Assert.Empty(new DropdownScene().Dropdown.GetOptions());
		}

		[Fact]
		public void CaptionJoinsSelectedTextsInOrderOrShowsTheDefault()
		{
			var scene = new DropdownScene("Red", "Green", "Blue");
			// With nothing selected, the caption shows the default text.
			Assert.Equal("Pick colours", scene.Dropdown.CaptionText.text);

			scene.Option(2).Selected = true;
			scene.Option(0).Selected = true;
			// Blue was selected before Red, yet the caption reads "Red Blue": selected texts are
			// joined with a space in option order.
			Assert.Equal("Red Blue", scene.Dropdown.CaptionText.text);

			scene.Option(0).Selected = false;
			scene.Option(2).Selected = false;
			Assert.Equal("Pick colours", scene.Dropdown.CaptionText.text);

			scene.Option(1).Selected = true;
			scene.Dropdown.SetOptions(new string[0]);
			// Green was selected, but SetOptions with no texts removes it, so the caption returns
			// to the default.
			Assert.Equal("Pick colours", scene.Dropdown.CaptionText.text);
		}

		[Fact]
		public void SelectingOrDeselectingPassesTheOptionsIndex()
		{
			var scene = new DropdownScene("Red", "Green", "Blue");

			scene.Option(2).Selected = true;
			scene.Option(0).Selected = true;
			scene.Option(2).Selected = false;
			scene.Option(2).Selected = false;

			// Four assignments produce three indices, because deselecting option 2 a second time
			// changes nothing and reports nothing.
			Assert.Equal(new[] { 2, 0, 2 }, scene.Changed);
		}

		[Fact]
		public void ClicksOpenAndCloseSubmitAndCancelClose()
		{
			var scene = new DropdownScene("Red");
			Assert.False(scene.Panel.activeSelf);

			scene.Click();
			Assert.True(scene.Panel.activeSelf);
			scene.Click();
			Assert.False(scene.Panel.activeSelf);

			scene.Click();
			// Submit and cancel each close an open panel, and both accept null event data.
			scene.Dropdown.OnSubmit(null);
			Assert.False(scene.Panel.activeSelf);
			scene.Click();
			scene.Dropdown.OnCancel(null);
			Assert.False(scene.Panel.activeSelf);

			// A dropdown that is not interactable ignores the click, so the panel stays shut.
			scene.Dropdown.interactable = false;
			scene.Click();
			Assert.False(scene.Panel.activeSelf);
		}

		[Fact]
		public void AMousePressOffTheDropdownClosesItAtTheNextUpdate()
		{
			var scene = new DropdownScene("Red", "Green");
			Engine.RunFrame();
			scene.PointerEnter(scene.Dropdown);
			scene.Click();
			scene.PointerExit(scene.Dropdown);
			scene.PointerEnter(scene.Option(1));

			// A press while the pointer is over an option keeps the panel open.
			scene.PressMouse();
			Assert.True(scene.Panel.activeSelf);

			scene.PointerExit(scene.Option(1));
			// Once the pointer is off the dropdown and its options, a press does not close the
			// panel at once; the panel closes during the next frame.
			Input.PressMouseButton(0);
			Assert.True(scene.Panel.activeSelf);
			Engine.RunFrame();
			Assert.False(scene.Panel.activeSelf);
		}

		[Fact]
		public void AWheelTurnOverAnOptionScrollsThePanel()
		{
			var scene = new DropdownScene("Red", "Green");
			scene.Click();

			// A wheel turn of -2.5 over an option moves the panel's ScrollRect by the same amount.
			scene.Scroll(scene.Option(1), -2.5f);

			Assert.Equal(-2.5f, scene.ScrollRect.scrollPosition);
		}
	}
}
