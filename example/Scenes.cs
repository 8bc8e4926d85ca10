/*
 * Registers every scene builder by name: the main level in Player.levels and the asset bundles in
 * Player.bundles, with the driving screens added through Driving.Register. Loading and Test are
 * the two starting scenes that Program chooses between, and the other builders run when a level or
 * bundle is asked for by name. The builders create only the objects and fields the scripts look
 * up, using the Build helpers. The settings, warning and battery bundles are each registered under
 * a plain name and an En name.
 */
using System;
using UnityEngine;
using static Build;

// The host's scenes, level and bundles: only the objects and fields the scripts look up.
static class Scenes {
	public static void Register (){
		// The project settings: MotorControl runs after the default, so a beep is recorded before it is cleared.
		Player.executionOrder[typeof(MotorControl)] = 100;
		Player.levels["main"] = MainLevel;
		// These two bundles build nothing; their builder returns null.
		Player.bundles["main.unity3d"] = () => null;
		Player.bundles["share.unity3d"] = () => null;
		Player.bundles["home.unity3d"] = Home;
		// Each iteration has its own en variable, so each lambda keeps its own suffix, e.g.
		// "warningEn" for the second pass.
		foreach(string en in new[]{ "", "En" }){
			Player.bundles["settingMode" + en + ".unity3d"] = () => Settings("settingMode" + en);
			Player.bundles["warning" + en + ".unity3d"] = () => Warning("warning" + en);
			Player.bundles["bettery" + en + ".unity3d"] = () => Bettery("bettery" + en);
		}
		// Every HelpState except None gets two bundles, named from the enum member, e.g.
		// "Gravity_hlp_cn.unity3d" and "Gravity_hlp_en.unity3d"; all of them build the same help
		// overlay.
		foreach(HelpState state in Enum.GetValues(typeof(HelpState)))
			if(state != HelpState.None) foreach(string language in new[]{ "_cn", "_en" })
					Player.bundles[state + "_hlp" + language + ".unity3d"] = Help;
		Driving.Register();
	}

	public static void Loading (){
		GameObject loading = Obj("loading");
		LoadingLogic logic = Add<LoadingLogic>(loading);
		logic.motorSound = Clip("motor");
		Core();
		// The inset (-100, -50, 200, 100) is a 200 by 100 rectangle centred on the logo's origin.
		GameObject logo = Obj("logo");
		Add<GUITexture>(logo).pixelInset = new Rect(-100, -50, 200, 100);
		Add<FixCenter>(logo);
		// The intro animation's end.
		logic.Invoke("OnAnimationFinish", 1);
	}

	/// <summary>
	/// Shared by both starting scenes: an audio source on an object marked with DoNotDestroy.
	/// </summary>
	static GameObject Core (){
		GameObject core = Obj("core");
		Add<AudioSource>(core);
		Add<DoNotDestroy>(core);
		return core;
	}

	public static void Test (){
		// An orthographicSize of 320 gives a view 640 units high, the same as the main level's
		// camera.
		Add<Camera>(Obj("Main Camera")).orthographicSize = 320;
		Add<TestLoading>(Obj("test"));
		Core();
		Add<TestAPI>(Obj("api"));
		TestClass gizmos = Add<TestClass>(Obj("gizmos"));
		gizmos.obj1 = Obj("obj1", null, 3, 0).transform;
		gizmos.obj2 = Obj("obj2", null, 1, 2).transform;
		Add<TestIOSSound>(Obj("iosSound"));
		DrawCurve curve = Add<DrawCurve>(Obj("curve"));
		curve.curvePoints = new Vector3[]{ new Vector3(100, 100), new Vector3(200, 400), new Vector3(700, 400), new Vector3(800, 100) };
		// Each point button's objectNumber equals its index in curvePoints, so button i stands for
		// point i of the curve.
		for(int i = 0; i < 4; i++){
			CurvePointControl point = Add<CurvePointControl>(Button("point" + i, null));
			point.objectNumber = i;
		}
	}

	static void MainLevel (){
		GameObject root = Obj("PanelRoot");
		Add<PanelManage>(root);
		Add<UIRoot>(root);
		Add<FixWidth>(root);
		GameObject motor = Obj("MotorControl");
		// The engine's own source plays a 2-second clip, and each other sound gets its own child
		// source with its own clip length.
		Add<AudioSource>(motor).clip = Clip("engine", 2);
		MotorControl control = Add<MotorControl>(motor);
		control.snd_Start = Source("start", motor, 4);
		control.snd_Off = Source("off", motor, 1);
		control.snd_rev01 = Source("rev01", motor, 1);
		control.snd_rev02 = Source("rev02", motor, 1);
		control.snd_revOff = Source("revOff", motor, 1);
		control.snd_Horn = Clip("horn");
		control.lowSpeedSndPitch = 1;
		control.highSpeedSndPitch = 2;
		Add<Camera>(Obj("Main Camera")).orthographicSize = 320;
		GameObject ui = Obj("UICamera");
		Add<Camera>(ui);
		UIViewport viewport = Add<UIViewport>(ui);
		// The corners at (-480, 320) and (480, -320) frame a 960 by 640 area, matching the
		// camera's 640-unit height and UIRoot's manualHeight of 640.
		viewport.topLeft = Obj("topLeft", root, -480, 320).transform;
		viewport.bottomRight = Obj("bottomRight", root, 480, -320).transform;
	}

	static GameObject Home (){
		GameObject home = Obj("home");
		MainPanelAni ani = Add<MainPanelAni>(home);
		ani.panelSound = Clip("panel");
		Add<HelpLoader>(home).StateOn = HelpState.Main;
		ani.bgs = new[]{ Add<UIWidget>(Obj("homeBg", home)) };
		Renderer sky = Add<Renderer>(Obj("homeSky", home));
		sky.material = new Material{ name = "sky" };
		ani.bgsRenders = new[]{ sky };
		GameObject pages = Obj("pages", home);
		PanelRoot panels = Add<PanelRoot>(pages);
		GameObject menu = Obj("menu", pages), guide = Obj("guidePanel", pages);
		// The guide starts inactive, and menu is set as the default panel through a private field.
		guide.active = false;
		panels.panels = new[]{ menu, guide };
		Set(panels, "defaultPanel", menu);
		string[] modes = { "joystickMode", "gravityMode", "fingerMode", "pathMode", "settingMode" };
		// One slot more than there are modes, for the guide button that is filled in after the
		// loop.
		ani.btGroup = new Transform[modes.Length + 1];
		for(int i = 0; i < modes.Length; i++){
			// Button names drop "Mode", giving joystick, gravity, finger, path and setting at x =
			// -300, -150, 0, 150 and 300, while each ActivePanel keeps the full mode name as its
			// target.
			GameObject bt = Button(modes[i].Replace("Mode", ""), menu, -300 + i * 150, 0);
			Add<ActivePanel>(bt).Target = modes[i];
			ani.btGroup[i] = bt.transform;
		}
		GameObject guideBt = Button("guide", menu, 0, -200);
		ActiveNavMenu nav = Add<ActiveNavMenu>(guideBt);
		nav.Target = guide;
		nav.ActiveState = 0;
		ani.btGroup[modes.Length] = guideBt.transform;
		NavMenu navMenu = Add<NavMenu>(guide);
		navMenu.SubPanels = new[]{ Obj("guidePage1", guide), Obj("guidePage2", guide), Obj("guidePage3", guide) };
		navMenu.BackBt = Button("guideBack", guide, -400, -280);
		navMenu.NextBt = Button("guideNext", guide, 400, -280);
		return home;
	}

	static GameObject Settings (string name){
		GameObject root = Obj(name);
		Setting setting = Add<Setting>(root);
		// The background is itself a 640-unit button that covers the whole screen.
		setting.bg = Button("settingBg", root, 0, 0, 640);
		setting.btSoundOn = Toggle("sound", root, 0, 100);
		setting.btLeftThrottle = Toggle("throttleSide", root, 0, 0);
		setting.btResetHelp = Button("resetHelp", root, 0, -100);
		setting.btSupport = Button("support", root, -100, -200);
		setting.btEmail = Button("email", root, 100, -200);
		setting.SupportUrl = "https://support.example.com/car";
		setting.Email = "support@example.com";
		return root;
	}

	static GameObject Warning (string name){
		GameObject root = Obj(name);
		Add<PopPanelAni>(root);
		CloseMe close = Add<CloseMe>(root);
		close.bt = Button("warningOk", root, 0, -100);
		// Only the warning's CloseMe checks the connection; the battery screen leaves checkConnect
		// at its default.
		close.checkConnect = true;
		return root;
	}

	static GameObject Bettery (string name){
		GameObject root = Overlay(name);
		Add<CloseMe>(root);
		return root;
	}

	// A full-screen overlay in front of the screen, clear of the routes' trigger boxes.
	static GameObject Overlay (string name){
		GameObject root = Button(name, null, 0, 0, 640);
		// At z = -10 against depth-1 boxes at z = 0, the depth gap is 10 * 2 = 20, which is not
		// below 1 + 1 = 2, so the overlay never overlaps a route trigger.
		root.transform.localPosition = new Vector3(0, 0, -10);
		return root;
	}

	static GameObject Help (){
		GameObject root = Overlay("help");
		HelpLogic help = Add<HelpLogic>(root);
		help.Pages = new[]{ Obj("helpPage1", root), Obj("helpPage2", root) };
		// Only the first help page starts active.
		help.Pages[1].active = false;
		return root;
	}
}
