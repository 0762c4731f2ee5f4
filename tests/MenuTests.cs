/*
 * Checks the splash and main menu, levels 0 and 1: the run count and purchase flag kept in prefs,
 * the Play, RateUs, MoreApps and Sound buttons, the back key and the interstitials. Most tests
 * reach the menu with Reach (1). Some write the prefs file first, or set AppController statics
 * between steps, to force a case.
 */
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void SplashCountsTheRunThenLoadsTheMenuAfterSevenSeconds () {
		var game = new Game ();
		var lines = game.Start ();
		// The splash loads the menu after seven seconds: not at 6.9, but by 7.1.
		lines.AddRange (game.Run ("wait 6.9"));
		Assert.DoesNotContain ("level 1 loaded", lines);
		// A new prefs file gets Purchased 0 and Played 1 written, and that count is reported.
		Assert.Single (lines, "chartboost init");
		Assert.Contains ("prefs Purchased = 0", lines);
		Assert.Contains ("prefs Played = 1", lines);
		Assert.Contains ("android: generateGAEvent(UX, GamePlayed, 1, null)", lines);
		Assert.Contains ("level 1 loaded", game.Run ("wait 0.2"));

		// An existing file is read as it is: no prefs are written and the stored count of 3 is
		// reported.
		File.WriteAllText (game.Prefs, "Purchased=0\nPlayed=3\n");
		lines = game.Start ();
		lines.AddRange (game.Run ("wait 0.1"));
		Assert.DoesNotContain (lines, l => l.StartsWith ("prefs"));
		Assert.Contains ("android: generateGAEvent(UX, GamePlayed, 3, null)", lines);
	}

	[Fact]
	public void PlayClicksCachesBothInterstitialsAndLoadsTheDonutsAtTheEndOfTheFrame () {
		var game = new Game ();
		game.Reach (1);
		var lines = game.Run ("tap Play");
		// Both interstitials are cached first; level 2 loads after them, at the end of the frame.
		Assert.Equal (new[] { "android: playSound(0, False)", "chartboost caches GameLoopEnd", "chartboost caches MainMenu", "level 2 loaded" }, lines.GetRange (0, 4));
		Assert.True (ChartBoostAndroid.hasCachedInterstitial ("GameLoopEnd") && ChartBoostAndroid.hasCachedInterstitial ("MainMenu"));
	}

	[Fact]
	public void RateUsAndMoreAppsOpenTheMarket () {
		var game = new Game ();
		game.Reach (1);
		// Only RateUs sends an event after opening the market.
		Assert.Equal (new[] { "android: playSound(0, False)", "open url market://details?id=com.examplestudio.donutmakertwo", "android: generateGAEvent(UX, touch, RateUs, null)" }, game.Run ("tap RateUs"));
		Assert.Equal (new[] { "android: playSound(0, False)", "open url market://search?q=pub:Example+Studio" }, game.Run ("tap MoreApps"));
	}

	[Fact]
	public void SoundTurnsOffAndOnAndAMenuLoadedWhilePausedShowsOff () {
		var game = new Game ();
		game.Reach (1);
		// The sound turns off as the touch begins, but the listener pauses only when the touch
		// ends.
		var touch = new UnityEngine.Touch { position = new Vector2 (360, 200), phase = TouchPhase.Began };
		Player.Frame (new[] { touch });
		Assert.Equal (new[] { "android: playSound(0, False)", "Sound trigger Off" }, game.Run ());
		Assert.False (AppController.SoundChk || AppController.isSound || AudioListener.pause);
		touch.phase = TouchPhase.Ended;
		Player.Frame (new[] { touch });
		Assert.Equal (new[] { "audio listener paused" }, game.Run ());
		// Back at the menu with the sound off, taps make no click and the toggle shows Off again.
		var lines = game.Run ("tap Play", "back", "wait 0.1");
		Assert.DoesNotContain ("android: playSound(0, False)", lines);
		Assert.Contains ("Sound trigger Off", lines);
		// One tap turns the sound on again and unpauses the listener.
		Assert.Equal (new[] { "Sound trigger On", "audio listener unpaused" }, game.Run ("tap Sound"));
		Assert.True (AppController.SoundChk && AppController.isSound);
	}

	[Fact]
	public void MenuSendsItsScreenViewAndTheBackKeyQuits () {
		var game = new Game ();
		Assert.Contains ("android: generateGAScreenView(MainMenu)", game.Reach (1));
		Assert.Equal (new[] { "quit" }, game.Run ("back"));
		Assert.True (Player.Quitted);
	}

	[Fact]
	public void BackAtTheMenuShowsOneInterstitialAndStopsTheGameMusic () {
		var game = new Game ();
		game.Start ();
		// Set before Play has cached anything, the flag gives the fallback interstitial when the
		// menu loads, and is then cleared.
		AppController.chartBoostMainMenu = true;
		Assert.Contains ("admob shows an interstitial", game.Run ("wait 7.1"));
		Assert.False (AppController.chartBoostMainMenu);

		game.Run ("tap Play");
		Assert.True (SoundInit.AudioBegin);
		// After Play, back with the flag set shows the MainMenu interstitial instead. It also
		// clears the flag and AudioBegin and removes the game music object.
		AppController.chartBoostMainMenu = true;
		var lines = game.Run ("back");
		Assert.Contains ("chartboost shows MainMenu", lines);
		Assert.DoesNotContain ("admob shows an interstitial", lines);
		Assert.False (AppController.chartBoostMainMenu || SoundInit.AudioBegin);
		Assert.Null (GameObject.Find ("GamePlayM"));
		Assert.DoesNotContain ("chartboost shows MainMenu", game.Run ("tap Play", "back"));
	}

	[Fact]
	public void OnlyOneOfThePlayKeysResetsBoth () {
		var game = new Game ();
		// A Played key without a Purchased key counts as a new file, so Played is written back as
		// 1.
		File.WriteAllText (game.Prefs, "Played=5\n");
		game.Start ();
		Assert.Contains ("prefs Played = 1", game.Run ("wait 0.1"));
		Assert.Equal (1, AppController.gamePlayed);
	}

	[Fact]
	public void ATouchThatMissesEveryButtonDoesNothing () {
		var game = new Game ();
		game.Reach (1);
		// Taps at empty spots print nothing.
		Assert.Empty (game.Run ("tap 40 1240", "tap 600 200"));
	}
}
