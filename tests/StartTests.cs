/*
 * Each test runs the app from launch through Host.Run, mostly after 6 seconds of start-up, and
 * checks the printed lines. Tests that run twice on one folder check what the prefs file keeps
 * between starts. A folder made without prefs gives a first start, with the help overlay.
 */
using System.IO;
using System.Linq;
using Xunit;

// The start issue's jobs, each run from the start as a player would.
public class StartTests {
	[Fact]
	public void StartInitsTheCarWarnsWhenUnpairedThenShowsHomeWithHelpOnTheFirstStartOnly (){
		string folder = Host.Folder();
		string[] first = Host.Run(folder, "wait 1.2;show warningEn(Clone);wait 2;show warningEn(Clone);wait 3;show home(Clone);show help(Clone)");
		Assert.Single(first, "screen: sleepTimeout -1");
		// The line car: Init must be the second line printed after the first wait.
		Assert.Equal("car: Init", first.After("wait 1.2")[1]);
		// Index 1 reads the y of pos. It must lie between 100 and 640 while the warning slides in,
		// and be 0 two seconds later.
		Assert.InRange(first.Show("warningEn(Clone)").Number("pos", 1), 100, 640);
		Assert.Equal(0, first.Show("warningEn(Clone)", 2).Number("pos", 1));
		Assert.StartsWith("home(Clone): active", first.Show("home(Clone)"));
		Assert.StartsWith("help(Clone): active", first.Show("help(Clone)"));
		// The second start on the same folder shows home without help, because help was seen in
		// the first start.
		string[] second = Host.Run(folder, "wait 6;show home(Clone);show help(Clone)");
		Assert.StartsWith("home(Clone): active", second.Show("home(Clone)"));
		Assert.Equal("no object help(Clone)", second.Show("help(Clone)"));
	}

	[Fact]
	public void HomeButtonShrinksHomeThenShowsItsPanelAndTheWarningButtonClosesOnlyWhenPaired (){
		// The first tap on warningOk comes while unpaired and leaves the warning up; after
		// pairing, the same tap closes it.
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen),
			"wait 6;tap warningOk;wait 2;show warningEn(Clone);pair on;tap warningOk;wait 0.1;show warningEn(Clone);"
			+ "tap joystick;wait 0.3;show joystick;tap guide;show guidePanel;wait 0.5;show homeBg;wait 1;show home(Clone);show joystickMode_L(Clone)");
		Assert.StartsWith("warningEn(Clone): active", lines.Show("warningEn(Clone)"));
		Assert.Equal("no object warningEn(Clone)", lines.Show("warningEn(Clone)", 2));
		Assert.Contains("sound: panel", lines.After("wait 0.3"));
		Assert.InRange(lines.Show("joystick").Number("scale"), 0, 0.9f);
		Assert.StartsWith("guidePanel: inactive", lines.Show("guidePanel"));
		// By 0.8 seconds after the tap the home background must be fading below alpha 0.99. By 1.8
		// seconds home must be gone and the joystick panel up.
		Assert.InRange(lines.Show("homeBg").Number("alpha"), -1, 0.99f);
		Assert.Equal("no object home(Clone)", lines.Show("home(Clone)"));
		Assert.StartsWith("joystickMode_L(Clone): active", lines.Show("joystickMode_L(Clone)"));
	}

	[Fact]
	public void GuidePagesMoveWithNextAndBackAndBackFromTheFirstReturnsToTheMenu (){
		// Tapping next twice goes from page 1 to page 3, where next is hidden. Tapping back twice
		// returns to page 1, and one more back leaves the guide for the menu.
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen),
			"wait 6;tap guide;show guidePage1;show guideNext;tap guideNext;tap guideNext;show guidePage2;show guidePage3;show guideNext;"
			+ "tap guideBack;tap guideBack;show guidePage1;tap guideBack;show menu;show guidePanel");
		Assert.StartsWith("guidePage1: active", lines.Show("guidePage1"));
		Assert.StartsWith("guideNext: active", lines.Show("guideNext"));
		Assert.StartsWith("guidePage2: inactive", lines.Show("guidePage2"));
		Assert.StartsWith("guidePage3: active", lines.Show("guidePage3"));
		Assert.StartsWith("guideNext: inactive", lines.Show("guideNext", 2));
		Assert.StartsWith("guidePage1: active", lines.Show("guidePage1", 2));
		Assert.StartsWith("menu: active", lines.Show("menu"));
		Assert.StartsWith("guidePanel: inactive", lines.Show("guidePanel"));
	}

	[Fact]
	public void SettingsSilenceSoundPickTheThrottleSideAndResetHelpAcrossStarts (){
		string folder = Host.Folder(Host.HelpSeen);
		// Pairing happens before start-up. In settings the two link buttons are tapped, sound is
		// turned off, the throttle side is flipped and help is reset, and two taps then close the
		// help.
		string[] first = Host.Run(folder, "pair on;wait 6;tap setting;wait 0.5;tap support;tap email;tap sound;tap throttleSide;tap resetHelp;wait 0.5;show help(Clone);"
			+ "tap help(Clone);tap help(Clone);tap joystick;wait 2;tap horn;wait 0.5;show joystickMode_R(Clone)");
		Assert.Equal(new[]{ "url: https://support.example.com/car", "url: mailto:support@example.com" }, first.Where(l => l.StartsWith("url:")));
		Assert.StartsWith("help(Clone): active", first.Show("help(Clone)"));
		Assert.StartsWith("joystickMode_R(Clone): active", first.Show("joystickMode_R(Clone)"));
		Assert.DoesNotContain(first.SkipWhile(l => l != "> tap sound"), l => l.StartsWith("sound:"));
		// The second start keeps sound off and the right-hand throttle. Help does not come back,
		// as it was seen again after the reset.
		string[] second = Host.Run(folder, "wait 6;show help(Clone);tap joystick;wait 2;tap horn;wait 0.5;show joystickMode_R(Clone)");
		Assert.DoesNotContain(second, l => l.StartsWith("sound:"));
		Assert.Equal("no object help(Clone)", second.Show("help(Clone)"));
		Assert.StartsWith("joystickMode_R(Clone): active", second.Show("joystickMode_R(Clone)"));
	}

	[Fact]
	public void HelpShowsTheNextPageOnEachTapAndClosesOnTheLast (){
		// With no prefs, help shows on this start. The first tap turns to page 2, and the second,
		// on the last page, closes it.
		string[] lines = Host.Run(Host.Folder(), "wait 6;tap help(Clone);show helpPage1;show helpPage2;tap help(Clone);wait 0.1;show help(Clone)");
		Assert.StartsWith("helpPage1: inactive", lines.Show("helpPage1"));
		Assert.StartsWith("helpPage2: active", lines.Show("helpPage2"));
		Assert.Equal("no object help(Clone)", lines.Show("help(Clone)"));
	}

	[Fact]
	public void TiltPastTheThresholdFlipsLandscapeAtMostOnceASecondAndBatteryMessagesAreTaken (){
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen), "tilt 0 1 0;wait 2;tilt 0 0 -1;wait 2;send core OnBettery a#b#250;send core OnBettery bad;"
			+ "wait 3;show betteryEn(Clone);send core OnBettery 1#2#5;wait 1;show betteryEn(Clone);tap betteryEn(Clone);wait 1;show betteryEn(Clone)");
		// Orientation lines come only in the first two seconds, Right then Left; the later tilt
		// brings none.
		Assert.Equal(new[]{ "screen: LandscapeRight", "screen: LandscapeLeft" }, lines.After("wait 2").Where(l => l.StartsWith("screen:")));
		Assert.DoesNotContain(lines.After("wait 2", 2), l => l.StartsWith("screen:"));
		// The messages "a#b#250" and "bad" print nothing and show no panel within 3 seconds.
		// "1#2#5" does show it, and a tap closes it.
		Assert.Empty(lines.After("send core OnBettery a#b#250").Concat(lines.After("send core OnBettery bad")));
		Assert.Equal("no object betteryEn(Clone)", lines.Show("betteryEn(Clone)"));
		Assert.StartsWith("betteryEn(Clone): active", lines.Show("betteryEn(Clone)", 2));
		Assert.Equal("no object betteryEn(Clone)", lines.Show("betteryEn(Clone)", 3));
	}

	[Fact]
	public void ScreenFitSetsTheUiHeightWithItsFloorAndTheUiCameraRect (){
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen),
			"wait 6;screen 1024 768;wait 0.1;show PanelRoot;show UICamera;screen 1136 640;wait 0.1;show PanelRoot;show UICamera");
		// The 768-high screen expects a UI height of 720, and the 640-high screen its own 640.
		Assert.Equal(720, lines.Show("PanelRoot").Number("manualHeight"));
		// Both camera rects are centred, with x equal to (1 - width) / 2. Width 1.12 gives -0.06,
		// and width 0.85 gives 0.075, shown as 0.08.
		Assert.Contains("rect (x:-0.06, y:0.00, width:1.12, height:1.00) size 1.00", lines.Show("UICamera"));
		Assert.Equal(640, lines.Show("PanelRoot", 2).Number("manualHeight"));
		Assert.Contains("rect (x:0.08, y:0.00, width:0.85, height:1.00) size 1.00", lines.Show("UICamera", 2));
	}

	[Fact]
	public void TestSceneSendsItsCarCommandJumpsToJoystickDrawsGizmosAndDragsACurvePoint (){
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen),
			"wait 3;show joystickMode_L(Clone);send gizmos OnDrawGizmos;mouse point1 200 400;mouse point1 480 320;show point1", "--test");
		Assert.Contains("car: Run 128.00 E", lines);
		Assert.Single(lines, "screen: sleepTimeout -1");
		Assert.StartsWith("joystickMode_L(Clone): active", lines.Show("joystickMode_L(Clone)"));
		Assert.Equal(new[]{
			"line: (0.00, 0.00, 0.00) to (3.00, 0.00, 0.00) RGBA(0.000, 0.000, 1.000, 1.000)",
			"line: (0.00, 0.00, 0.00) to (1.00, 2.00, 0.00) RGBA(1.000, 1.000, 1.000, 1.000)",
			"line: (0.00, 0.00, 0.00) to (1.00, 0.00, 0.00) RGBA(1.000, 0.000, 0.000, 1.000)",
			"line: (0.00, 0.00, 0.00) to (0.00, 1.00, 0.00) RGBA(0.000, 1.000, 0.000, 1.000)" }, lines.After("send gizmos OnDrawGizmos"));
		Assert.NotEqual(lines.After("mouse point1 200 400").Single(), lines.After("mouse point1 480 320").Single());
		Assert.Equal(0.5f, lines.Show("point1").Number("pos", 0));
		Assert.Equal(0.5f, lines.Show("point1").Number("pos", 1));
	}
}
