/*
 * Checks that positions given for the reference layout are mapped onto the actual screen. It
 * covers the AppController width and height helpers, how far the scroll lists may go, and where a
 * bite lands.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ScalingTests {
	/// <summary>
	/// dynamic reads scrollPosition from whichever scroller type is passed.
	/// </summary>
	static float Scrolled (string name, System.Type scroller) { return ((dynamic) GameObject.Find (name).GetComponent (scroller)).scrollPosition.x; }

	[Fact]
	public void HelpersMapTheReferenceLayoutToTheScreenAndBack () {
		// A 1080x1920 screen keeps the reference aspect: widths and heights both scale by 1.5, and
		// getScale stays 1.
		Player.SetScreen (1080, 1920);
		Assert.Equal (540, AppController.getMWidth (360), 3);
		Assert.Equal (360, AppController.getRWidth (540), 3);
		Assert.Equal (960, AppController.getMHeight (640), 3);
		Assert.Equal (640, AppController.getRHeight (960), 3);
		Assert.Equal (1, AppController.getScale (1), 3);
		// Other aspects give other factors: 1.4444 for 960x1280, and exactly 1 for 720x1600.
		Player.SetScreen (960, 1280);
		Assert.Equal (1.4444, AppController.getScale (1), 3);
		Player.SetScreen (720, 1600);
		Assert.Equal (1, AppController.getScale (1));
	}

	// A 1080x2400 screen: widths scale by 1.5, heights by 1.875, so the layout's taps move too.
	[Fact]
	public void OnAScreenOfAnotherAspectTheListsEndAtTheirLastRowAndABiteLandsUnderTheFinger () {
		var game = new Game ();
		game.Start ();
		Player.SetScreen (1080, 2400);
		game.Run (Game.Round (6));
		game.Run ("tap SelectPlate", "drag 900 1200 100 1200", "wait 1");
		// Four rows of 315 after scaling make 1260, leaving 1260 - 1080 = 180 to scroll, and the
		// list stops there.
		Assert.Equal (4 * 315 - 1080, Scrolled ("PlateList", typeof (SubItemScroller)), 3);
		game.Run ("tap 100 1200", "tap RightArrow", "wait 0.1", "drag 900 375 100 375", "wait 1");
		// The category row does not move at all after the same drag.
		Assert.Equal (0, Scrolled ("Categories", typeof (SubItemScroller_1)));
		// The reference taps at 60, 200 and 100, 1000 become 90, 375 and 150, 1875 here.
		game.Run ("tap 90 375", "tap 150 1875", "drag 900 1875 100 1875", "wait 1");
		Assert.Equal (4 * 315 - 1080, Scrolled ("ChocolateList", typeof (SubItemScroller_2)), 3);

		game.Run ("tap Done", "tap Eat");
		Assert.Contains ("texture 100x100 applied, 400 pixels transparent", game.Run ("tap Chocolate"));
		var bitten = DecorateTests.Bitten ("Chocolate");
		// Tapping the item itself bites around its centre pixels despite the unequal scales.
		Assert.Equal (0, bitten.GetPixel (45, 45).a);
		Assert.Equal (0, bitten.GetPixel (55, 55).a);
	}
}
