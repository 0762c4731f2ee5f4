using StandIn;
using Xunit;

public class ScalingTests {
	[Fact]
	public void HelpersMapTheReferenceLayoutToTheScreenAndBack () {
		Player.SetScreen (1080, 1920);
		Assert.Equal (540, AppController.getMWidth (360), 3);
		Assert.Equal (360, AppController.getRWidth (540), 3);
		Assert.Equal (960, AppController.getMHeight (640), 3);
		Assert.Equal (640, AppController.getRHeight (960), 3);
		Assert.Equal (1, AppController.getScale (1), 3);
		Player.SetScreen (960, 1280);
		Assert.Equal (1.4444, AppController.getScale (1), 3);
		Player.SetScreen (720, 1600);
		Assert.Equal (1, AppController.getScale (1));
	}
}
