using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void MainMenuTopButtonAsksForMissionsAndEscapeQuits()
	{
		WithTextures(Attach<MainMenu>());
		Engine.Step(Frame);
		// 1280x720: buttons 426 wide at x = 640 - 213, the top one from y = 180, 102 high.
		Click(new Rect(427, 180, 426, 102));
		Assert.Equal("missionsMenu", Application.loadedLevelName);
		Assert.False(Application.quitRequested);
		Press(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}
}
