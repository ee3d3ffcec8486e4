/*
 * Tests ValidatedInputField inside an InputFieldScene. Events records the field's callbacks as
 * strings, Shown lists the visible marks, and the result lists hold each validity test's last
 * outcome. The assembly attribute turns off parallel test runs, so tests that call the static
 * Engine and Input members never run at the same time.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TordeTra.Tests
{
	/// <summary>
	/// Runs the field in the example's scene, which plays the engine's part.
	/// </summary>
	public class ValidatedInputFieldTests
	{
		/// <summary>
		/// Running one frame lets the field take its first validity, and clearing Events then drops
		/// those entries so each test sees only its own.
		/// </summary>
		private static InputFieldScene Started(bool showOnValid = true, bool showOnInvalid = true)
		{
			var scene = new InputFieldScene(showOnValid, showOnInvalid);
			Engine.RunFrame();
			scene.Events.Clear();
			return scene;
		}

		[Fact]
		public void AutoTestsRunOnEveryChangeAndEventsFireOnlyOnARealChange()
		{
			var scene = Started();

			scene.Field.Type("Bo");
			Assert.False(scene.Field.IsValid);
			// Each typed character counts as its own change, with PreVal then PostVal, and
			// validity stays false, so OnValid and OnInvalid do not fire.
			Assert.Equal(new[] { "PreVal(B, IsValid False)", "PostVal(B, IsValid False)", "PreVal(Bo, IsValid False)", "PostVal(Bo, IsValid False)" }, scene.Events);
			Assert.Equal(new[] { false, true }, scene.Field.AutoTestResults);

			scene.Events.Clear();
			scene.Field.Type("b");
			// When "Bob" becomes valid, OnValid and OnValidityChanged(True) fire between PreVal,
			// which still sees False, and PostVal.
			Assert.Equal(new[] { "PreVal(Bob, IsValid False)", "OnValid", "OnValidityChanged(True)", "PostVal(Bob, IsValid True)" }, scene.Events);
			Assert.Equal(new[] { true, true }, scene.Field.AutoTestResults);

			scene.Events.Clear();
			// Setting text directly takes the same path as typing, and here it flips validity back
			// to false.
			scene.Field.text = "Bob7";
			Assert.Equal(new[] { "PreVal(Bob7, IsValid True)", "OnInvalid", "OnValidityChanged(False)", "PostVal(Bob7, IsValid False)" }, scene.Events);
			Assert.Equal(new[] { true, false }, scene.Field.AutoTestResults);
		}

		[Fact]
		public void ManualTestsRunOnlyOnRequestAndCountOnlyForTheirText()
		{
			var scene = Started();

			scene.Field.text = "admin";
			Assert.True(scene.Field.IsValid);
			Assert.Equal(new[] { true }, scene.Field.ManualTestResults);

			// UpdateManualValidity runs the manual tests on request, and they fail for "admin",
			// which is stored as LastManualValue.
			Assert.False(scene.Field.UpdateManualValidity());
			Assert.Equal(new[] { false }, scene.Field.ManualTestResults);
			Assert.Equal("admin", scene.Field.LastManualValue);

			// The failed manual result only counts while the text equals LastManualValue: "admins"
			// is valid, and going back to "admin" is invalid again without running the manual
			// tests.
			scene.Field.text = "admins";
			Assert.True(scene.Field.IsValid);
			scene.Field.text = "admin";
			Assert.False(scene.Field.IsValid);

			scene.Field.text = "Bob";
			// UpdateValidity also runs the manual tests, which pass for "Bob", and it returns the
			// overall result.
			Assert.True(scene.Field.UpdateValidity());
			Assert.Equal(new[] { true }, scene.Field.ManualTestResults);
			scene.Field.text = "B";
			// "B" fails the first automatic test, so UpdateValidity returns false.
			Assert.False(scene.Field.UpdateValidity());
			Assert.Equal(new[] { false, true }, scene.Field.AutoTestResults);
		}

		[Fact]
		public void StartTakesTheFirstValidityOnceAndTheMarksFollow()
		{
			var scene = new InputFieldScene(true, true);
			// Nothing fires on construction, and the first frame reports the empty text as
			// invalid.
			Assert.Empty(scene.Events);

			Engine.RunFrame();
			Assert.Equal(new[] { "OnInvalid", "OnValidityChanged(False)" }, scene.Events);
			Assert.Equal("Invalid mark", scene.Shown);

			Engine.RunFrame();
			// A second frame adds no events, so the first validity is taken only once.
			Assert.Equal(2, scene.Events.Count);

			scene.Field.Type("Bob");
			Assert.Equal("Valid mark", scene.Shown);
		}

		[Fact]
		public void OnlyTheGivenMarkFollowsValidity()
		{
			var validOnly = Started(true, false);
			var invalidOnly = Started(false, true);
			// With only the valid mark following validity, it stays hidden while the text is
			// invalid and the invalid mark stays shown. With only the invalid mark following
			// validity, the reverse holds.
			Assert.Equal("Invalid mark", validOnly.Shown);
			Assert.Equal("Valid mark, Invalid mark", invalidOnly.Shown);

			validOnly.Field.Type("Bob");
			invalidOnly.Field.Type("Bob");
			Assert.Equal("Valid mark, Invalid mark", validOnly.Shown);
			Assert.Equal("Valid mark", invalidOnly.Shown);
		}

		[Fact]
		public void TypingAtTheCharacterLimitFiresTheEventAndAddsNothing()
		{
			var scene = Started();

			scene.Field.Type("abcdefghij");

			// Ten characters typed leave eight, and each of the two refused characters fires
			// OnHitCharacterLimit once.
			Assert.Equal("abcdefgh", scene.Field.text);
			Assert.Equal(2, scene.Events.FindAll(e => e == "OnHitCharacterLimit").Count);
		}
	}
}
