/*
 * Builds scenes in this process through Player, advances them by frames or seconds, and checks
 * component state or the captured console output. Each test instance points PlayerPrefs at its own
 * temporary file and captures the console in a StringWriter. Dispose destroys every GameObject,
 * runs one frame and restores the console.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// Rules that no command of the start reaches, checked by calling the scripts in this process.
public class RuleTests : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	public RuleTests (){
		PlayerPrefs.path = Path.GetTempFileName();
		Console.SetOut(output);
	}

	public void Dispose (){
		foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			UnityEngine.Object.Destroy(o);
		// Unity applies Destroy at the end of a frame, so one frame is run after the calls.
		Player.Frame();
		Console.SetOut(console);
	}

	[Fact]
	public void DoNotDestroyKeepsTheScreenAwakeWithoutTheLoader (){
		// Starting at 0 lets the check see the change to NeverSleep, which is -1 in Unity.
		Screen.sleepTimeout = 0;
		Player.Build(() => new GameObject("core").AddComponent<DoNotDestroy>());
		Player.Frame();
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	static void UnderACommaDecimalLocale (Action run){
		// Only the two separators of the invariant culture are swapped. So 12.5 prints as "12,5",
		// and a plain float.Parse reads "12.5" as 125 because it takes the dot as a group
		// separator.
		CultureInfo comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = comma;
		try {
			run();
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
	}

	[Fact]
	public void ARecordSavedUnderACommaDecimalLocaleLoadsAgain (){
		// Saving and loading both run in the comma locale. Saved channels are comma-separated,
		// like the RecordSpeed_ lines in ScriptRuleTests, so 0.75 written as "0,75" would split in
		// two.
		UnderACommaDecimalLocale(() => {
			RecordPanel Joystick (){
				RecordPanel panel = new GameObject("record").AddComponent<RecordPanel>();
				panel.icon = new GameObject("icon").AddComponent<UISprite>();
				GameObject throttle = new GameObject("throttle");
				throttle.AddComponent<UISlider>();
				panel.throttleCtr = throttle.AddComponent<ThrottleControl>();
				panel.throttleCtr.recordPanel = panel;
				panel.wheelCtr = new GameObject("wheel").AddComponent<WheelControl>();
				panel.wheelCtr.recordPanel = panel;
				panel.wheelCtr.maxAngle = 90;
				return panel;
			}
			RecordPanel first = null, second = null;
			Player.Build(() => first = Joystick());
			first.BeginRecord(0);
			first.throttleCtr.throttleValue = 0.75f;
			Player.Run(0.1f);
			first.EndRecord();
			Player.Build(() => second = Joystick());
			// A new panel plays slot 0, and 0.02 seconds must be enough to give it the recorded
			// 0.75.
			second.Play(0);
			Player.Run(0.02f);
			Assert.Equal(0.75f, second.throttleCtr.throttleValue);
		});
	}

	[Fact]
	public void ALowBatteryWithADecimalPointShowsItsPanelUnderACommaDecimalLocale (){
		Player.bundles["ok.unity3d"] = () => new GameObject("ok");
		Player.bundles["betteryEn.unity3d"] = () => new GameObject("betteryEn");
		DoNotDestroy core = null;
		Player.Build(() => {
			new GameObject("PanelRoot").AddComponent<PanelManage>();
			core = new GameObject("core").AddComponent<DoNotDestroy>();
		});
		PanelManage.ShowPanel("ok");
		Player.Run(0.1f);
		// Only the battery message is handled in the comma locale, where its level 12.5 is at
		// stake.
		UnderACommaDecimalLocale(() => core.OnBettery("1#2#12.5"));
		Player.Run(0.1f);
		Assert.NotNull(GameObject.Find("PanelRoot/betteryEn(Clone)"));
	}

	[Fact]
	public void PanelManageLogsAMissingBundleAndStillShowsTheNextAndDropsARequestWhileShowing (){
		Player.bundles["ok.unity3d"] = () => new GameObject("ok");
		Player.Build(() => new GameObject("PanelRoot").AddComponent<PanelManage>());
		PanelManage.ShowPanel("missing");
		Player.Run(0.1f);
		Assert.Contains("not found: missing.unity3d", output.ToString());
		PanelManage.ShowPanel("ok");
		// The second request comes while the first is still pending, so it only logs the warning.
		PanelManage.ShowPanel("ok");
		Assert.Contains("warning: panle with name: ok , already go alive!", output.ToString());
		Player.Run(0.1f);
		Assert.NotNull(GameObject.Find("PanelRoot/ok(Clone)"));
		Assert.False(PanelManage.isActiving);
	}

	[Fact]
	public void NavMenuThrowsOnAStateOutsideItsPages (){
		NavMenu nav = null;
		Player.Build(() => {
			nav = new GameObject("nav").AddComponent<NavMenu>();
			nav.SubPanels = new[]{ new GameObject("page1"), new GameObject("page2") };
			nav.BackBt = new GameObject("back");
			nav.NextBt = new GameObject("next");
		});
		// SetState is called outside Build and outside any frame, so the exception reaches the
		// test directly.
		Assert.Throws<InvalidOperationException>(() => nav.SetState(2));
		Assert.Throws<InvalidOperationException>(() => nav.SetState(-2));
	}

	/// <summary>
	/// Each tilt vector has a length of about 1. The first four change only y and z and step the
	/// speed through 0.5, 0, -0.5 and -1 with the wheel at 0. The last two mirror x, which flips
	/// the wheel's sign.
	/// </summary>
	[Theory]
	[InlineData(0, -0.2588f, -0.9659f, 0.5f, 0)]
	[InlineData(0, -0.7071f, -0.7071f, 0, 0)]
	[InlineData(0, -0.9659f, -0.2588f, -0.5f, 0)]
	[InlineData(0, -0.866f, 0.5f, -1, 0)]
	[InlineData(0.5f, 0, -0.866f, 1, -0.5f)]
	[InlineData(-0.5f, 0, -0.866f, 1, 0.5f)]
	public void DriveLogicMapsEachTiltBandToSpeedAndWheel (float x, float y, float z, float speed, float wheel){
		Setting.isSoundOn = false;
		Player.Build(() => {
			DriveLogic drive = new GameObject("drive").AddComponent<DriveLogic>();
			drive.bgMat = new Material();
			drive.landMat = new Material();
			drive.panelMat = new Material();
		});
		// Setting start stands in for go being on, and one frame turns the tilt into a speed and a
		// wheel value.
		DriveLogic.start = true;
		Input.acceleration = new Vector3(x, y, z);
		Player.Frame();
		Assert.Equal(speed, MotorControl.speed, 2);
		Assert.Equal(wheel, MotorControl.wheel, 2);
	}
}
