/*
 * Opens each menu component in a fresh scene, clicks rects recomputed from the screen fractions
 * the menus lay out, and checks the scene requested, the URL opened, whether quit was requested
 * and what PlayerPrefs hold. Open attaches the menu with blank textures and steps one frame;
 * SceneAfterClick, UrlAfterClick and SceneAfterEscape build on it and read back what Application
 * recorded. Each of these helpers opens its own fresh scene, so one result cannot leak into the
 * next. The settings tests follow PlayerPrefs from a menu into a flight scene, and the final tests
 * cover timed screens, the fade, the wallpaper and PlayerPrefsX.GetBool.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// Float views of the screen size, so fractions such as H * 0.25f are not cut off by integer
	/// division.
	/// </summary>
	static float W { get { return Screen.width; } }
	static float H { get { return Screen.height; } }

	/// <summary>A fresh scene with the menu started, its textures blank placeholders.</summary>
	static T Open<T>() where T : Component
	{
		FreshScene();
		T menu = WithTextures(Attach<T>());
		// One frame lets the menu draw before any click or key arrives.
		Engine.Step(Frame);
		return menu;
	}

	static string SceneAfterClick<T>(Rect r) where T : Component
	{
		Open<T>();
		Click(r);
		return Application.loadedLevelName;
	}

	static string UrlAfterClick<T>(Rect r) where T : Component
	{
		Open<T>();
		Click(r);
		return Application.openedURL;
	}

	static string SceneAfterEscape<T>() where T : Component
	{
		Open<T>();
		Press(KeyCode.Escape);
		return Application.loadedLevelName;
	}

	/// <summary>MainMenu's stacked column: a third of the width, a seventh of the height.</summary>
	static Rect MenuRow(float top)
	{
		// Integer division truncates here: on an 800×480 screen bw is 266, bh is 68 and x is 400 −
		// 133 = 267.
		int bw = Screen.width / 3, bh = Screen.height / 7;
		return new Rect(Screen.width / 2 - bw / 2, H * top, bw, bh);
	}

	[Fact]
	public void MainMenuButtonsAskForTheirScenesAndQuit()
	{
		// Rows sit at 25, 42, 59 and 76 percent of the height, 0.17 apart; the fourth row requests
		// quit instead of a scene.
		Assert.Equal("missionsMenu", SceneAfterClick<MainMenu>(MenuRow(0.25f)));
		Assert.Equal("settingsMenu", SceneAfterClick<MainMenu>(MenuRow(0.42f)));
		Assert.Equal("menuHelp1", SceneAfterClick<MainMenu>(MenuRow(0.59f)));
		// Checked false first, so the true that follows comes from the fourth row's click.
		Assert.False(Application.quitRequested);
		SceneAfterClick<MainMenu>(MenuRow(0.76f));
		Assert.True(Application.quitRequested);
		// Escape on the main menu also requests quit.
		Open<MainMenu>();
		Press(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MainMenuWithLinksOpensTheRateLinkAndAbout()
	{
		Assert.Equal("missionsMenu", SceneAfterClick<MainMenuWithLinks>(MenuRow(0.25f)));
		Assert.Equal("settingsMenu", SceneAfterClick<MainMenuWithLinks>(MenuRow(0.42f)));
		Assert.Equal("menuHelp1", SceneAfterClick<MainMenuWithLinks>(MenuRow(0.59f)));
		SceneAfterClick<MainMenuWithLinks>(MenuRow(0.76f));
		Assert.True(Application.quitRequested);
		// The rate link sits in a right-hand column 200 pixels tall.
		Assert.Equal(SetGlobalValues.rateAppLink, UrlAfterClick<MainMenuWithLinks>(new Rect(W * 0.7f, H * 0.25f, W * 0.25f, 200)));
		// Null shows the link click requested no scene.
		Assert.Null(Application.loadedLevelName);
		Assert.Equal("about", SceneAfterClick<MainMenuWithLinks>(new Rect(W * 0.7f, H * 0.59f, W * 0.25f, 200)));
		Open<MainMenuWithLinks>();
		Press(KeyCode.Escape);
		Assert.True(Application.quitRequested);
	}

	/// <summary>Two columns of five rows every 0.15 of the height from 23%.</summary>
	static Rect MissionButton(int index)
	{
		// Indexes 0 to 4 form the left column and 5 to 9 the right, and index % 5 picks the row.
		// Index 7 on 800×480 gives bw 320, x = 800 − 320 − 50 = 430 and y = 480 × 0.53 = 254.4.
		int bw = (int)(Screen.width / 2.5f);
		float x = index < 5 ? Screen.width / 8 - bw / 9 : Screen.width - bw - Screen.width / 16;
		return new Rect(x, H * (0.23f + 0.15f * (index % 5)), bw, Screen.height / 8);
	}

	static readonly string[] Briefings = { "arizonaScript", "northKorea2013Script", "iraqScript", "vietnamBaseAttackScript",
		"antarcticaScript", "AfghanistanScript", "korea1951Script", "kuwaitScript", "serbiaScript", "kosovoScript" };

	[Fact]
	public void MissionSelectAsksForBriefingsAndDrawsOnlySavedMedals()
	{
		// Button i must request Briefings[i], so the array order is the button order.
		for (int i = 0; i < 10; i++) Assert.Equal(Briefings[i], SceneAfterClick<CampaignLevelSelect>(MissionButton(i)));
		Assert.Equal("menuScene", SceneAfterClick<CampaignLevelSelect>(new Rect(10, 5, 100, 50)));
		Assert.Equal("menuScene", SceneAfterEscape<CampaignLevelSelect>());

		var menu = Open<CampaignLevelSelect>();
		// The flag is stored after the menu opens, and the next frame's draw must show only that
		// mission's medal.
		PlayerPrefsX.SetBool("Level3Complete", true);
		Engine.Step(Frame);
		var drawn = GUI.drawn.Select(d => d.texture).ToList();
		Assert.Contains(menu.option3medal, drawn);
		foreach (var medal in new[] { menu.option1medal, menu.option2medal, menu.option4medal, menu.option10medal })
			Assert.DoesNotContain(medal, drawn);
	}

	[Fact]
	public void UpgradeSelectLoadsThreeMissionsAndSendsTheRestToTheStore()
	{
		// Only the first three missions load; buttons 3 to 9 open the upgrade URL and request no
		// scene.
		for (int i = 0; i < 3; i++) Assert.Equal(Briefings[i], SceneAfterClick<CampaignUpgradeSelect>(MissionButton(i)));
		for (int i = 3; i < 10; i++)
		{
			Assert.Equal(SetGlobalValues.upgradeUrl, UrlAfterClick<CampaignUpgradeSelect>(MissionButton(i)));
			Assert.Null(Application.loadedLevelName);
		}
		var menu = Open<CampaignUpgradeSelect>();
		PlayerPrefsX.SetBool("Level2Complete", true);
		Engine.Step(Frame);
		Assert.Contains(menu.option2medal, GUI.drawn.Select(d => d.texture));
		Assert.DoesNotContain(menu.option1medal, GUI.drawn.Select(d => d.texture));
	}

	[Fact]
	public void BriefingsStartTheirMissionAndGoBack()
	{
		var briefings = new (Type type, string mission)[] {
			(typeof(AfghanistanMissionMenu), "afghanistan"), (typeof(AntarcticaMissionMenu), "antarctica"),
			(typeof(ArizonaTrainingMenu), "arizona-training"), (typeof(IraqMissionMenu), "iraq"),
			(typeof(KoreaMissionMenu), "korea1951ship"), (typeof(KosovoMissionMenu), "kosovo"),
			(typeof(KuwaitMissionMenu), "kuwait"), (typeof(LevelSelectMenu), "vietnamSkyraiderBaseAttack"),
			(typeof(NorthKoreaMissionMenu), "northKorea2013"), (typeof(SerbiaMissionMenu), "serbia") };
		foreach (var (type, mission) in briefings)
		{
			// Briefing is generic and the briefing types come from a runtime array, so reflection
			// builds one version per type; NonPublic | Static finds the private static method.
			var run = typeof(MenuTests).GetMethod(nameof(Briefing), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).MakeGenericMethod(type);
			// The expected order is Start, then Back, then Escape, as Briefing returns them.
			Assert.Equal(new[] { mission, "missionsMenu", "missionsMenu" }, (string[])run.Invoke(null, null));
		}
	}

	/// <summary>Start, Back and Escape on one briefing: a sixth by a ninth, on the row at 79%.</summary>
	static string[] Briefing<T>() where T : Component
	{
		// Screen.width / 6 is integer division before the float conversion. Start is drawn at
		// 78.5% across and Back at 51.25%, both on the row at 79%.
		float bw = Screen.width / 6, bh = Screen.height / 9;
		return new[] {
			SceneAfterClick<T>(new Rect(W * 0.785f, H * 0.79f, bw, bh)),
			SceneAfterClick<T>(new Rect(W * 0.5125f, H * 0.79f, bw, bh)),
			SceneAfterEscape<T>() };
	}

	static Rect SettingsControl(float top, float heightFraction, float widthFraction = 1)
	{
		// Two thirds of the width, centred; the height is bw / 4 in integers times the fraction.
		// On an 800-wide screen bw is 533, x is 134 and a full-height control is 133 tall.
		int bw = (int)(Screen.width / 1.5f);
		return new Rect(Screen.width / 2 - bw / 2, H * top, bw * widthFraction, bw / 4 * heightFraction);
	}

	[Fact]
	public void ControlSettingsAreSavedOnlyOnBackOrEscape()
	{
		Open<ControlSettingsScreen>();
		// The advanced toggle's band above the relative toggle, then the relative toggle's band
		// between the advanced toggle and the slider.
		Click(W / 2, H * 0.25f);
		Click(W / 2, H * 0.6f);
		// The slider's band between the relative toggle and the back button: its left end is 0.1.
		float below = SettingsControl(0.4f, 1).yMax, above = SettingsControl(0.75f, 0.5f, 0.3f).y;
		// Clicking the slider's left end at the middle of its free band sets the sensitivity to
		// 0.1.
		Click(SettingsControl(0.65f, 0.5f, 0.5f).x, (below + above) / 2);
		// Toggles and the slider have changed on screen, yet nothing is saved before Back.
		Assert.False(PlayerPrefs.HasKey("advancedControls"));
		Assert.False(PlayerPrefs.HasKey("controlSensitivity"));
		Click(SettingsControl(0.75f, 0.5f, 0.3f));
		Assert.Equal("menuScene", Application.loadedLevelName);
		// Advanced was toggled from its default of true to false, and relative from false to true.
		Assert.False(PlayerPrefsX.GetBool("advancedControls", true));
		Assert.True(PlayerPrefsX.GetBool("relativeControls", false));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("controlSensitivity", 0), 3);

		// Escape saves too, and the next visit starts from what was saved.
		Engine.Step(Frame);
		// The next visit starts from the saved false, so this click turns advanced back on;
		// relative keeps its saved true.
		Click(W / 2, H * 0.25f);
		Press(KeyCode.Escape);
		Assert.True(PlayerPrefsX.GetBool("advancedControls", false));
		Assert.True(PlayerPrefsX.GetBool("relativeControls", false));
	}

	[Fact]
	public void AClickGoesToTheFirstSettingsControlDrawnUnderIt()
	{
		Open<ControlSettingsScreen>();
		// Where the two toggles overlap, Relative Tilt is drawn first and takes the click.
		Click(W / 2, H * 0.46f);
		// Where the slider lies over Back, the slider is drawn first: it moves, nothing is left.
		Rect slider = SettingsControl(0.65f, 0.5f, 0.5f), back = SettingsControl(0.75f, 0.5f, 0.3f);
		// The slider takes the click over Back, so no scene is requested.
		Click(slider.x, (back.y + slider.yMax) / 2);
		Assert.Null(Application.loadedLevelName);
		Click(back);
		Assert.True(PlayerPrefsX.GetBool("advancedControls", false));
		Assert.True(PlayerPrefsX.GetBool("relativeControls", false));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("controlSensitivity", 0), 3);
	}

	[Fact]
	public void SavedSettingsReachTheFlightControlsOfTheNextScene()
	{
		Open<ControlSettingsScreen>();
		Click(W / 2, H * 0.25f);
		Press(KeyCode.Escape);
		// Simple controls, as saved, hold the pitch within 20 degrees.
		Engine.NewScene();
		var plane = new GameObject("a10e");
		plane.AddComponent<AudioSource>();
		plane.AddComponent<aircraftControlOpenSeaWithThrottle>();
		Engine.Step(Frame);
		plane.transform.eulerAngles = new Vector3(40, 0, 0);
		Engine.Step(Frame);
		// Pitch 40 is held at 20 in simple mode.
		Assert.Equal(20, plane.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void SettingsLeftByNeitherBackNorEscapeStayUnsaved()
	{
		// Stored before the screen starts. Destroying the screen without Back or Escape must leave
		// this true despite the toggle click, and must store no relative key.
		PlayerPrefsX.SetBool("advancedControls", true);
		var screen = new GameObject("settings").AddComponent<ControlSettingsScreen>();
		Engine.Step(Frame);
		Click(W / 2, H * 0.25f);
		UnityEngine.Object.Destroy(screen.gameObject);
		Engine.Step(Frame);
		Assert.True(PlayerPrefsX.GetBool("advancedControls", false));
		Assert.False(PlayerPrefs.HasKey("relativeControls"));
	}

	[Fact]
	public void HelpPagesButtonsAskForTheScenesTheyName()
	{
		// Columns a quarter of the width wide; across 0.25, 1.5 and 2.75 give x = 50, 300 and 550
		// on an 800-wide screen.
		Func<float, Rect> at = across => new Rect(Screen.width / 4 * across, H * 0.8f, Screen.width / 4, Screen.height / 7);
		Assert.Equal("menuScene", SceneAfterClick<HelpOverviewMenu>(at(1.5f)));
		Assert.Equal("menuHelp1b", SceneAfterClick<HelpOverviewMenu>(at(2.75f)));
		Assert.Equal("menuHelp1", SceneAfterClick<HelpPageOneMenu>(at(0.25f)));
		Assert.Equal("menuScene", SceneAfterClick<HelpPageOneMenu>(at(1.5f)));
		Assert.Equal("menuHelp2", SceneAfterClick<HelpPageOneMenu>(at(2.75f)));
		Assert.Equal("menuScene", SceneAfterClick<HelpPageTwoMenu>(at(1.5f)));
		Assert.Equal("menuHelp2", SceneAfterClick<HelpPageTwoMenu>(at(2.75f)));
		Assert.Equal("menuHelp1b", SceneAfterClick<HelpPageThreeMenu>(at(0.25f)));
		Assert.Equal("menuScene", SceneAfterClick<HelpPageThreeMenu>(at(1.5f)));
		Assert.Equal("menuHelp3", SceneAfterClick<HelpPageThreeMenu>(at(2.75f)));
		Assert.Equal("menuHelp2", SceneAfterClick<HelpPageFourMenu>(at(0.25f)));
		Assert.Equal("menuScene", SceneAfterClick<HelpPageFourMenu>(at(1.5f)));
		Assert.Equal("menuHelp4", SceneAfterClick<HelpPageFourMenu>(at(2.75f)));
		Assert.Equal("menuHelp3", SceneAfterClick<HelpPageFiveMenu>(at(0.25f)));
		Assert.Equal("menuScene", SceneAfterClick<HelpPageFiveMenu>(at(1.5f)));
		Assert.Equal("menuScene", SceneAfterEscape<HelpOverviewMenu>());
		Assert.Equal("menuScene", SceneAfterEscape<HelpPageThreeMenu>());
	}

	[Fact]
	public void ShareButtonsOpenTheirAddresses()
	{
		// Square share buttons, 15% of the width on a side.
		float side = W * 0.15f;
		Assert.Equal(SetGlobalValues.facebookShareUrl, UrlAfterClick<SocialNetworkingButtons>(new Rect(W * 0.7f, H * 0.25f, side, side)));
		Assert.Equal(SetGlobalValues.twitterShareUrl, UrlAfterClick<SocialNetworkingButtons>(new Rect(W * 0.7f, H * 0.6f, side, side)));
		Assert.Equal("menuScene", SceneAfterEscape<SocialNetworkingButtons>());
	}

	[Fact]
	public void MedalScreenNextAsksForTheMenu()
	{
		Assert.Equal("menuScene", SceneAfterClick<MedalScreenNextButton>(new Rect(W * 0.375f, H * 0.8f, W * 0.25f, H * 0.15f)));
	}

	[Fact]
	public void ClickOutsideEveryButtonAsksForNothing()
	{
		Open<MainMenu>();
		// Points near the top-left and bottom-right corners lie outside every button of these
		// menus.
		Click(20, 20);
		Assert.Null(Application.loadedLevelName);
		Assert.False(Application.quitRequested);
		// Open starts a fresh scene, so each menu's click is checked before the next.
		Open<CampaignLevelSelect>();
		Click(W - 10, H - 5);
		Assert.Null(Application.loadedLevelName);
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void TimedScreensLeaveOnlyAfterTheirTime()
	{
		// Leaving needs more than the display time: at exactly 2 s no scene is requested yet, and
		// one more frame requests the menu.
		Attach<AlneroLogo>().timeToDisplay = 2;
		Engine.Run(2f);
		Assert.Null(Application.loadedLevelName);
		Engine.Step(Frame);
		Assert.Equal("menuScene", Application.loadedLevelName);

		FreshScene();
		var summary = WithTextures(Attach<OneOffControlsSummary>());
		summary.timeToDisplay = 3;
		Engine.Run(3f);
		Assert.Null(Application.loadedLevelName);
		// Before it leaves, the summary draws its background and records that the controls were
		// shown.
		Assert.Contains(summary.background, GUI.drawn.Select(d => d.texture));
		Assert.True(PlayerPrefsX.GetBool("controlsPreviouslyShown", false));
		Engine.Step(Frame);
		Assert.Equal("menuScene", Application.loadedLevelName);

		// Its delay counts from its own scene's load, here 2 s into the application.
		Engine.Run(2f);
		// The new scene resets the load time, so the 1.5 s delay counts from here and not from the
		// application's start.
		Engine.NewScene();
		Attach<GoToMainMenuAfterXSeconds>().delay = 1.5f;
		Engine.Run(1.5f);
		Assert.Null(Application.loadedLevelName);
		Engine.Step(Frame);
		Assert.Equal("menuScene", Application.loadedLevelName);
	}

	[Fact]
	public void FadeCoversOpaqueThenClearsAndWallpaperCovers()
	{
		var fade = WithTextures(Attach<FadeOutAfterXSeconds>());
		Engine.Run(2.2f);
		// Single requires exactly one draw in the frame. At 2.2 s it covers the whole screen fully
		// opaque.
		GUIDrawn d = GUI.drawn.Single();
		Assert.Equal(new Rect(0, 0, W, H), d.rect);
		Assert.Equal(1f, d.color.a);
		Engine.Run(1f);
		// About one second later the alpha is near 0.7, and after 6.2 s in total it is zero.
		Assert.InRange(GUI.drawn.Single().color.a, 0.69f, 0.72f);
		Engine.Run(3f);
		Assert.Equal(0f, GUI.drawn.Single().color.a);

		FreshScene();
		var wall = WithTextures(Attach<Wallpaper>());
		Engine.Step(Frame);
		// The wallpaper draws its background once, over the whole screen.
		Assert.Equal(wall.background, GUI.drawn.Single().texture);
		Assert.Equal(new Rect(0, 0, W, H), GUI.drawn.Single().rect);
	}

	[Fact]
	public void GetBoolGivesItsDefaultOnlyForAnAbsentKey()
	{
		// The default applies only when the key is absent. A stored 0 reads false even with a true
		// default, and SetBool stores true as 1.
		Assert.True(PlayerPrefsX.GetBool("missing", true));
		PlayerPrefs.SetInt("stored", 0);
		Assert.False(PlayerPrefsX.GetBool("stored", true));
		PlayerPrefsX.SetBool("stored", true);
		Assert.Equal(1, PlayerPrefs.GetInt("stored"));
	}
}
