/*
 * Each test starts the app in a fresh folder through Host.Run, works one driving screen with a
 * script and checks the lines the app prints. Run puts a 6-second wait, a tap on the screen's
 * button and a 2-second wait before the script. After picks the lines printed after a command,
 * Show picks one shown line and Number reads its figures. Commands sent to the car are the lines
 * starting "car: Run".
 */
using System;
using System.Linq;
using Xunit;

// The driving screens' jobs, each run from the start with the help overlays already seen.
public class DrivingTests {
	static string[] Run (string screen, string script, params string[] prefs){
		return Host.Run(Host.Folder(prefs.Append(Host.HelpSeen).ToArray()), "wait 6;tap " + screen + ";wait 2;" + script);
	}

	/// <summary>
	/// Last throws when there is no Run line, so a test that expects a final command fails instead
	/// of comparing null.
	/// </summary>
	static string LastRun (string[] lines){
		return lines.Last(l => l.StartsWith("car: Run"));
	}

	[Fact]
	public void EnginePlaysItsStartThenItsLoopAndItsStopOnLeavingAndTheHornSounds (){
		string[] lines = Run("joystick", "wait 1;press throttle 0 150;wait 0.5;show MotorControl;release throttle;wait 2;show MotorControl;tap horn;wait 0.1;tap back;wait 1");
		Assert.Equal(new[]{ "sound: start", "sound: engine" }, lines.Where(l => l == "sound: start" || l == "sound: engine"));
		Assert.InRange(lines.Show("MotorControl").Number("pitch"), 1.1f, 2);
		Assert.Equal(1, lines.Show("MotorControl", 2).Number("pitch"));
		Assert.Contains("sound: horn", lines.After("wait 0.1"));
		// After matches the command text exactly and counts from 1, so this picks the wait that
		// follows leaving with back.
		Assert.Contains("sound: off", lines.After("wait 1", 2));
	}

	[Fact]
	public void JoystickSendsThrottleAndWheelToTheCarOnlyWhenPairedAndBothSpringBack (){
		// The throttle is pressed before pairing, so nothing is sent during the first wait. Once
		// paired, dragging the wheel right adds the side to the 0.50 speed.
		string[] lines = Run("joystick", "press throttle 0 150;wait 0.2;pair on;press wheel 0 100;drag wheel 100 0;wait 0.2;release wheel;release throttle;wait 2");
		Assert.DoesNotContain(lines.After("wait 0.2"), l => l.StartsWith("car: Run"));
		Assert.Contains("car: Run 0.50 Right", lines.After("wait 0.2", 2));
		Assert.Equal("car: Run 0.00 Stop", LastRun(lines));
	}

	[Fact]
	public void RecordPlaysTheSameCommandsBackAndAHeldReleaseErasesAndASlotLastsAcrossStarts (){
		// Both runs use this one folder, so slot 0 recorded in the first run is still saved for
		// the second.
		string folder = Host.Folder(Host.HelpSeen);
		// After the press, drag and release on record, the next tap starts recording slot 0. The
		// tap after that ends it, and the third tap, 2 seconds later, plays it back.
		string[] first = Host.Run(folder, "pair on;wait 6;tap joystick;wait 2;press record;drag record 30 0;release record;tap record;"
			+ "press throttle 0 50;wait 0.5;tap horn;wait 0.1;release throttle;tap record;wait 2;tap record;wait 1");
		Assert.Equal(new[]{ "log: record:0", "log: end record:0" }, first.Where(l => l.Contains("record:")));
		string[] replay = first.After("tap record", 3).Concat(first.After("wait 1")).ToArray();
		string[] played = replay.Where(l => l.StartsWith("car: Run")).ToArray();
		// The first command played back is the throttle recorded at y 50.
		Assert.Equal("car: Run -0.50 Stop", played[0]);
		Assert.Single(replay, "sound: horn");
		Assert.Contains("log: end play:0", first.After("wait 1"));
		// The same press, drag and release shows the slot's icon, and a 2.2-second hold then
		// erases the record.
		string[] second = Host.Run(folder, "wait 6;tap joystick;wait 2;press record;drag record 30 0;release record;wait 0.1;show recordIcon;"
			+ "press record;wait 2.2;release record;wait 0.1;show recordIcon");
		Assert.EndsWith("sprite play widget shown alpha 1.00", second.Show("recordIcon"));
		Assert.EndsWith("sprite record widget shown alpha 1.00", second.Show("recordIcon", 2));
	}

	[Fact]
	public void TiltDrivesWhileGoIsOnAndEasesToRestAfterwithTexturesByTheHour (){
		string[] lines = Run("gravity", "pair on;show bg;tap go;tilt -0.5 0 -0.866;wait 0.2;show leftTree(Clone);wait 0.2;show leftTree(Clone);"
			+ "tap go;show go;wait 2;show leftTree(Clone);wait 0.5;show leftTree(Clone)");
		var now = DateTime.Now.TimeOfDay;
		// Hours before 7 or after 18 expect the _light texture and all others _day; at 20:30, for
		// example, _light is expected.
		string light = now < TimeSpan.FromHours(7) || now > TimeSpan.FromHours(18) ? "_light" : "_day";
		Assert.Contains("texture g_bg" + light, lines.Show("bg"));
		Assert.Contains("car: Run 1.00 Left", lines.After("wait 0.2"));
		Assert.NotEqual(lines.Show("leftTree(Clone)"), lines.Show("leftTree(Clone)", 2));
		Assert.EndsWith("sprite go widget shown alpha 1.00", lines.Show("go"));
		Assert.Equal("car: Run 0.00 Stop", LastRun(lines));
		// Once go is off the trees come to rest, so the two later shows, 0.5 seconds apart, match.
		Assert.Equal(lines.Show("leftTree(Clone)", 3), lines.Show("leftTree(Clone)", 4));
	}

	[Fact]
	public void FingerPadGivesSpeedFromDistanceAndSideFromAngleThenEasesBack (){
		// The pad sits below the screen's centre: a press above the pad's own centre drives forward.
		string[] lines = Run("finger", "pair on;press pad 0 50;drag pad 50 50;wait 0.2;drag pad -50 50;wait 0.2;release pad;wait 2");
		Assert.Equal("car: Run 0.71 Right", LastRun(lines.After("wait 0.2")));
		Assert.Equal("car: Run 0.71 Left", LastRun(lines.After("wait 0.2", 2)));
		Assert.Equal("car: Run 0.00 Stop", LastRun(lines));
	}

	[Fact]
	public void PathRunsTheRouteWithItsTriggersTogglesSpeedAndAnotherRouteStopsAtItsStart (){
		string[] lines = Run("path", "pair on;tap startBt;wait 3;show pathCar;tap speedBt;wait 0.1;wait 12;tap route1;wait 0.1;show pathCar");
		Assert.Equal(new[]{ "car: Run 0.50 Left", "car: Run 0.50 Right" }, lines.After("wait 3").Where(l => l.StartsWith("car: Run")));
		Assert.InRange(lines.Show("pathCar").Number("pos"), 200, 400);
		Assert.Equal("car: Run 1.00 Right", LastRun(lines.After("wait 0.1")));
		// The turn counts once: on the third lap it leaves the direction the flip set on the second.
		Assert.Equal(new[]{ "car: Run 1.00 Left" }, lines.After("wait 12").Where(l => l.StartsWith("car: Run")));
		// Choosing another route sends speed 0 with Keep and puts the car at that route's start.
		Assert.Equal("car: Run 0.00 Keep", LastRun(lines.After("wait 0.1", 2)));
		Assert.StartsWith("pathCar: active pos (-300.00, -100.00, 0.00)", lines.Show("pathCar", 2));
	}

	[Fact]
	public void DashboardFollowsSpeedAndWheel (){
		string[] lines = Run("joystick", "show road;press throttle 0 150;press wheel 0 100;drag wheel 100 0;wait 3;show needle;show car;show road;show wheelImg;show frontWheel");
		Assert.InRange(lines.Show("needle").Number("z"), 260, 290);
		Assert.EndsWith("fps 5", lines.Show("car"));
		Assert.NotEqual(lines.Show("road"), lines.Show("road", 2));
		Assert.InRange(lines.Show("wheelImg").Number("z"), 270, 290);
		Assert.InRange(lines.Show("frontWheel").Number("z"), 320, 340);
	}

	[Fact]
	public void BluetoothIconFollowsTheConnectionAndPairingOnAnIPhoneMutesTheSounds (){
		// After counts five "wait 0.1" commands here. The third follows the horn while paired on
		// an IPhonePlayer, and nothing at all may be printed there. The fifth follows the horn
		// after unpairing.
		string[] lines = Run("joystick", "show bluetooth;connect on;wait 0.1;show bluetooth;platform IPhonePlayer;pair on;wait 0.1;tap horn;wait 0.1;pair off;wait 0.1;tap horn;wait 0.1");
		Assert.Contains("widget hidden", lines.Show("bluetooth"));
		Assert.Contains("widget shown", lines.Show("bluetooth", 2));
		Assert.Empty(lines.After("wait 0.1", 3));
		Assert.Equal("sound: horn", lines.After("wait 0.1", 5).Single());
	}
}
