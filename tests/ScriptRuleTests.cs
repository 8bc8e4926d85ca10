/*
 * Runs the app through Host.Run as the driving tests do, mostly entering the joystick screen
 * through Joystick, and checks rules those tests rest on. The caller supplies the folder, so prefs
 * can be seeded before a run or read back after it.
 */
using System.IO;
using System.Linq;
using Xunit;

// Rules and error paths that the jobs rest on, reached from the start.
public class ScriptRuleTests {
	static string[] Joystick (string folder, string script){
		return Host.Run(folder, "wait 6;tap joystick;wait 2;" + script);
	}

	[Fact]
	public void MotorControlSendsNothingUnpairedThenSendsTheChangeOncePaired (){
		string[] lines = Joystick(Host.Folder(Host.HelpSeen), "press throttle 0 150;wait 0.2;pair on;wait 0.1");
		Assert.DoesNotContain(lines.After("wait 0.2"), l => l.StartsWith("car: Run"));
		Assert.Contains("car: Run 0.50 Stop", lines.After("wait 0.1"));
	}

	[Fact]
	public void HornIsSilentWithSoundOffAndIsNotKeptForLater (){
		string[] lines = Joystick(Host.Folder(Host.HelpSeen, "__isSoundOn\t0"),
			"tap horn;wait 0.1;tap back;wait 2;tap setting;wait 0.5;tap sound;wait 0.5;tap settingBg;tap joystick;wait 2");
		Assert.DoesNotContain("sound: horn", lines);
		// The third "wait 2" follows entering the joystick again, now with sound on, where the
		// engine start must sound.
		Assert.Contains("sound: start", lines.After("wait 2", 3));
	}

	[Fact]
	public void AFullSlotStopsRecordingAfterTwentySecondsAndIsSaved (){
		string folder = Host.Folder(Host.HelpSeen);
		string[] lines = Joystick(folder, "press record;drag record 30 0;release record;tap record;wait 20.2");
		Assert.Contains("log: end record:0", lines.After("wait 20.2"));
		// 1000 samples over the 20 seconds comes to 50 samples a second.
		Assert.Contains("RecordLength_0\t1000", File.ReadAllLines(Path.Combine(folder, "playerprefs.txt")));
	}

	[Fact]
	public void ASavedRecordWithChannelsOfOtherLengthsIsLoggedAndTheSlotsBeforeItLoad (){
		// Slot 0 is whole, slot 1 is absent, and slot 2's wheel channel has one value against a
		// length of 2.
		string[] lines = Joystick(Host.Folder(Host.HelpSeen, "RecordLength_0\t2", "RecordWheel_0\t0,0", "RecordSpeed_0\t0.5,0.5", "RecordHorn_0\tFalse,False",
			"RecordLength_2\t2", "RecordWheel_2\t0", "RecordSpeed_2\t0.5,0.5", "RecordHorn_2\tFalse,False"),
			"press record;drag record 30 0;release record;wait 0.1;show recordIcon");
		Assert.Contains("error: System.InvalidCastException: record error", lines);
		Assert.Contains("sprite play", lines.Show("recordIcon"));
	}

	[Fact]
	public void HeldThrottleAndWheelAreNotMovedByPlayback (){
		string[] lines = Joystick(Host.Folder(Host.HelpSeen), "pair on;press record;drag record 30 0;release record;tap record;"
			+ "press throttle 0 150;wait 1;release throttle;tap record;wait 2;tap record;press throttle 0 50;press wheel 0 100;drag wheel 100 0;wait 0.5;show throttle");
		// The held controls win over playback: -0.50 comes from the throttle at y 50 and Right
		// from the wheel.
		Assert.Equal("car: Run -0.50 Right", lines.After("wait 0.5").Last(l => l.StartsWith("car: Run")));
		Assert.Contains("slider 0.25", lines.Show("throttle"));
	}

	[Fact]
	public void ChoosingTheCurrentRouteAgainKeepsTheCarWhereItIs (){
		string[] lines = Host.Run(Host.Folder(Host.HelpSeen), "wait 6;tap path;wait 2;pair on;tap startBt;wait 1;show pathCar;tap route0;wait 0.1;show pathCar");
		Assert.DoesNotContain("car: Run 0.00 Keep", lines);
		// After route0 is chosen again, the car's x must lie between its first shown x and 400, so
		// the car has not moved back.
		Assert.InRange(lines.Show("pathCar", 2).Number("pos"), lines.Show("pathCar").Number("pos"), 400);
	}
}
