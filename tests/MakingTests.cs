/*
 * Checks the making scenes, levels 2 to 5: the donut choice, the ingredient bowl, the rolling pin
 * and the frying. Each test reaches its level through Reach. It then mixes taps with animation
 * events written as "event <object> <method>", and checks the printed trigger, sound and level
 * lines and the AppController statics these steps set.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class MakingTests {
	/// <summary>
	/// Button names; each is also the stem of the Bowl's &lt;name&gt;Anim event.
	/// </summary>
	static readonly string[] Ingredients = { "Milk", "Sugar", "Butter", "Flour", "Salt", "BakingPowder", "Egg", "Blender" };

	[Fact]
	public void ADonutChoiceShowsItsTickAndLoadsTheIngredientsThreeSecondsLater () {
		var game = new Game ();
		// The game music starts exactly once on the way to level 2.
		Assert.Single (game.Reach (2), "GamePlayM plays GamePlayMusic looping");
		// The tick shows at once, but level 3 waits three seconds: it has not loaded at 2.8 and
		// has at 3.0.
		Assert.Contains ("HoleDonutTick active", game.Run ("tap HoleDonut", "wait 2.8"));
		Assert.Equal (1, AppController.DonutType);
		// Once HoleDonut is chosen, the other choice's collider is off.
		Assert.False (GameObject.Find ("FullDonut").collider2D.enabled);
		Assert.Contains ("level 3 loaded", game.Run ("wait 0.2"));

		// Back at level 2, the other choice sets DonutType 2. The music object lives through the
		// level changes and is not started again.
		var lines = game.Run ("back", "tap FullDonut", "wait 3");
		Assert.Equal (2, AppController.DonutType);
		Assert.Contains ("FullDonutTick active", lines);
		Assert.Contains ("level 3 loaded", lines);
		Assert.DoesNotContain (lines, l => l.StartsWith ("GamePlayM"));
		Assert.True (GameObject.Find ("GamePlayM"));
	}

	[Fact]
	public void EachIngredientButtonAndBowlEventActsOnItsOwnIngredient () {
		var game = new Game ();
		game.Reach (3);
		foreach (string name in Ingredients)
			Assert.Equal (new[] { "android: playSound(0, False)", name + " trigger End" }, game.Run ("tap " + name));
		foreach (string name in Ingredients.Where (n => n != "Milk"))
			Assert.Equal (new[] { name + " trigger Start" }, game.Run ("event Bowl " + name + "Anim"));
		// Salt and BakingPowder share Impact1, and each other ingredient has a clip of its own.
		string[] sounds = { "Milk", "Salt", "Butter", "Sugar", "BakingPowder" };
		string[] clips = { "Impact0", "Impact1", "Impact2", "Impact3", "Impact1" };
		for (int i = 0; i < sounds.Length; i++)
			Assert.Equal (new[] { "Bowl plays once " + clips [i] }, game.Run ("event Bowl " + sounds [i] + "Sound"));
		Assert.Equal (new[] { "Bowl stops" }, game.Run ("event Bowl StopSound"));
		// The bowl's LoadNxtLevel waits two seconds: no load at 1.9, a load at 2.0.
		Assert.DoesNotContain ("level 4 loaded", game.Run ("event Bowl LoadNxtLevel", "wait 1.9"));
		Assert.Contains ("level 4 loaded", game.Run ("wait 0.1"));
	}

	[Fact]
	public void ThePinRollsUntilTheRollingEndsAndTheDoughLoadsTheFrying () {
		var game = new Game ();
		game.Reach (4);
		Assert.Contains ("Dough trigger Start", game.Run ("tap Pin"));
		// After IncrementRollingPinVal, the next Pin tap ends the rolling instead of starting it.
		game.Run ("event Dough IncrementRollingPinVal");
		Assert.Contains ("Dough trigger End", game.Run ("tap Pin"));
		// Reaching level 4 through the bowl again resets RollingPin to 0.
		game.Run ("back", "event Bowl LoadNxtLevel", "wait 2.1");
		Assert.Equal (0, AppController.RollingPin);
		Assert.Equal (new[] { "Dough plays RollingDough looping" }, game.Run ("event Dough RollingDoughSound"));
		Assert.Equal (new[] { "Dough stops" }, game.Run ("event Dough StopSound"));
		// Dough's LoadNxtLevel loads the frying at once, with no wait.
		Assert.Contains ("level 5 loaded", game.Run ("event Dough LoadNxtLevel"));
	}

	[Fact]
	public void FryingShowsTheChosenDoughFriesItAndTheArrowLoadsThePlates () {
		var game = new Game ();
		var lines = game.Reach (5, "FullDonut");
		// For a full donut, only the full dough shows and the pan starts, right after the screen
		// view.
		Assert.Equal (new[] { "DonutFull active", "Pan trigger Start" }, lines.Skip (lines.IndexOf ("android: generateGAScreenView(Frying)") + 1));
		// The pan trigger is named after the dough: StartDonutFull.
		Assert.Equal (new[] { "android: playSound(0, False)", "FryBtn trigger Start", "Oil trigger Start", "Pan trigger StartDonutFull" }, game.Run ("tap FryBtn"));
		// EnableArrow ends the oil at once and shows the arrow three seconds later.
		Assert.Equal (new[] { "Oil trigger End" }, game.Run ("event Oil EnableArrow", "wait 2.9"));
		Assert.Contains ("Arrow active", game.Run ("wait 0.1"));
		Assert.Equal (new[] { "Oil plays once OilSound" }, game.Run ("event Oil OilSound"));
		Assert.Contains ("level 6 loaded", game.Run ("tap Arrow"));
	}

	[Fact]
	public void TheBackKeyStepsBackFromFryingToTheMenu () {
		var game = new Game ();
		game.Reach (5);
		for (int level = 4; level >= 1; level--)
			Assert.Contains ("level " + level + " loaded", game.Run ("back", "wait 0.1"));
	}

	[Fact]
	public void RulesOfTheMakingButtons () {
		var game = new Game ();
		game.Reach (4);
		// With RollingPin at 2, a Pin tap only plays the sound and triggers nothing.
		AppController.RollingPin = 2;
		Assert.Equal (new[] { "android: playSound(0, False)" }, game.Run ("tap Pin"));

		game.Reach (4);
		// With DonutType 0, no dough shows and no donut pan trigger fires.
		AppController.DonutType = 0;
		var lines = game.Run ("event Dough LoadNxtLevel", "tap FryBtn");
		Assert.DoesNotContain (lines, l => l.StartsWith ("Donut") || l.StartsWith ("Oil") || l.StartsWith ("Pan trigger StartDonut"));

		game.Reach (3);
		// While Milk's touch is held, a second touch beginning on Sugar does nothing. Once a frame
		// reports Milk's touch as Ended, Sugar answers taps again.
		var milk = new UnityEngine.Touch { position = new Vector2 (90, 1000), phase = TouchPhase.Began };
		Player.Frame (new[] { milk });
		Player.Frame (new[] { new UnityEngine.Touch { position = new Vector2 (270, 1000), phase = TouchPhase.Began } });
		Assert.Equal (new[] { "android: playSound(0, False)", "Milk trigger End" }, game.Run ());
		milk.phase = TouchPhase.Ended;
		Player.Frame (new[] { milk });
		Assert.Contains ("Sugar trigger End", game.Run ("tap Sugar"));
	}
}
