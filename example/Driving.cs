/*
 * Builds the object trees of the five driving screens and registers each builder under its bundle
 * file name in Player.bundles, so the objects are only created when a builder is called. Each
 * builder makes a root object and fills the components' public fields with the values a bundle
 * would hold. It links the components to each other through those fields and ends with the back
 * button from Build.Back. The joystick builder serves both hands by flipping x positions with a
 * sign, and the path builder fills AutoLogic's private fields through Build.Set, taking its curves
 * from the routes table.
 */
using UnityEngine;
using static Build;

// The driving screens' bundles: joystick (left and right), tilt, finger pad and preset paths.
static class Driving {
	public static void Register (){
		// Both joystick bundles use one builder; they differ only in the help state and the sign
		// of side.
		Player.bundles["joystickMode_L.unity3d"] = () => Joystick("joystickMode_L", HelpState.JoyStick_L, 1);
		Player.bundles["joystickMode_R.unity3d"] = () => Joystick("joystickMode_R", HelpState.JoyStick_R, -1);
		Player.bundles["gravityMode.unity3d"] = Gravity;
		Player.bundles["fingerMode.unity3d"] = Finger;
		Player.bundles["pathMode.unity3d"] = Path;
	}

	// side 1 puts the wheel on the left and the throttle on the right; -1 mirrors them.
	static GameObject Joystick (string name, HelpState help, float side){
		GameObject root = Obj(name);
		Add<EngineCtl>(root);
		Add<HelpLoader>(root).StateOn = help;
		// The record panel is created before the throttle and wheel so both controls can be given
		// it; the panel's own fields, which point back at those controls, are filled once they
		// exist.
		GameObject record = Button("record", root, 0, 200, 200);
		RecordPanel panel = Add<RecordPanel>(record);
		// With side 1 the throttle sits at x = 400, with -1 at x = -400. Its vertical slider of
		// length 200 reads a touch's local y, so a touch 100 above its centre gives 100 / 200 =
		// 0.5, and any touch below the centre clamps to 0.
		GameObject throttle = Button("throttle", root, side * 400, -200, 400);
		UISlider slider = Add<UISlider>(throttle);
		slider.vertical = true;
		slider.length = 200;
		ThrottleControl throttleControl = Add<ThrottleControl>(throttle);
		throttleControl.recordPanel = panel;
		throttleControl.resetSpeed = 1;
		// The wheel takes the opposite sign, so it sits at x = -300 for side 1 and at x = 300 for
		// side -1.
		GameObject wheel = Button("wheel", root, -side * 300, -100, 300);
		WheelControl wheelControl = Add<WheelControl>(wheel);
		wheelControl.maxAngle = 90;
		wheelControl.resetAngleSpeed = 90;
		wheelControl.recordPanel = panel;
		// The wheel image is a child of the wheel button, so it moves with it.
		Add<WheelElement>(Obj("wheelImg", wheel)).control = wheelControl;
		Add<BeepControl>(Button("horn", root, side * 200, -250));
		panel.icon = Add<UISprite>(Obj("recordIcon", record));
		panel.slotOn = Obj("slotOn", record, -90, 0).transform;
		// Four slots 60 apart starting at x = -90 relative to the record button: -90, -30, 30 and
		// 90; slotOn starts on the first one.
		panel.postions = new Transform[4];
		for(int i = 0; i < 4; i++)
			panel.postions[i] = Obj("pos" + i, record, -90 + i * 60, 0).transform;
		panel.markSpriteName = "mark";
		panel.recordSpriteName = "record";
		panel.playSpriteName = "play";
		panel.pauseSpriteName = "pause";
		panel.throttleCtr = throttleControl;
		panel.wheelCtr = wheelControl;
		// The fill is a separate child with its own sprite, so the bar and its fill can be shown
		// apart; the bar sits 60 below the record button.
		GameObject progress = Obj("progress", record, 0, -60);
		UISlider bar = Add<UISlider>(progress);
		bar.foreground = Obj("bar", progress).transform;
		Add<UISprite>(bar.foreground.gameObject);
		ReplayProgress replay = Add<ReplayProgress>(progress);
		replay.recordPanel = panel;
		replay.playColor = Color.green;
		replay.recordColor = Color.red;
		replay.earseColor = Color.white;
		// The needle starts at the meter's origin, 50 below the root's centre.
		GameObject meter = Obj("meter", root, 0, -50);
		MeterElement meterElement = Add<MeterElement>(meter);
		meterElement.point = Obj("needle", meter).transform;
		meterElement.maxAnalge = 180;
		meterElement.bounce = 5;
		meterElement.freq = 1;
		TraceWheelElement front = Add<TraceWheelElement>(Obj("frontWheel", root, 0, 50));
		front.maxAngle = 30;
		front.bounce = 0.1f;
		front.freq = 1;
		Add<CarControl>(Obj("car", root, 0, 0)).speed = 10;
		// Build.Quad makes a new mesh on each call, so the road and the finger pad never share uv
		// data; the show command prints this mesh's first uv.
		GameObject road = Obj("road", root, 0, -300);
		Add<MeshFilter>(road).sharedMesh = Quad();
		Add<UvAnimation>(road).axies = UvAnimation.UvAxies.V;
		Add<DynamicRoad>(road).maxSpeed = 2;
		// Top right, the mirror of the back button that Build.Back places at (-440, 280).
		Add<BlueToothState>(Obj("bluetooth", root, 440, 280));
		Back(root);
		return root;
	}

	/// <summary>
	/// Each of the three renderers gets a new material, and the same instances are handed to
	/// DriveLogic, in the order bg, land, panel given by names.
	/// </summary>
	static GameObject Gravity (){
		GameObject root = Obj("gravityMode");
		MainPanelAni ani = Add<MainPanelAni>(root);
		DriveLogic drive = Add<DriveLogic>(root);
		drive.resetSpeed = 1;
		drive.resetAngleSpeed = 1;
		Add<HelpLoader>(root).StateOn = HelpState.Gravity;
		Material[] materials = new Material[3];
		string[] names = { "bg", "land", "panel" };
		for(int i = 0; i < 3; i++){
			Renderer r = Add<Renderer>(Obj(names[i], root));
			r.material = materials[i] = new Material{ name = names[i] };
		}
		drive.bgMat = materials[0];
		drive.landMat = materials[1];
		drive.panelMat = materials[2];
		// An empty array is given here, whereas the home screen passes its sky renderer.
		ani.bgsRenders = new Renderer[0];
		ani.bgs = new[]{ Add<UIWidget>(Obj("gravityBg", root)) };
		GameObject go = Button("go", root, 300, -200);
		SpeedControl speed = Add<SpeedControl>(go);
		// The chained assignment gives the sprite and speed.run the same string, so the button
		// starts out showing its run sprite.
		speed.target = Add<UISprite>(go);
		speed.target.spriteName = speed.run = "go";
		speed.stop = "stop";
		ani.btGroup = new[]{ go.transform };
		GameObject trees = Obj("trees", root);
		GravityBgAnimation bg = Add<GravityBgAnimation>(trees);
		Add<UITexture>(trees);
		bg.speed = 0.01f;
		bg.treeSpeed = 0.1f;
		// The left trees run from (-50, 100) to (-400, -300) and the right ones mirror them on x;
		// only the end markers are scaled to 3.
		bg.leftStart = Obj("leftStart", trees, -50, 100).transform;
		bg.leftEnd = Obj("leftEnd", trees, -400, -300).transform;
		bg.rightStart = Obj("rightStart", trees, 50, 100).transform;
		bg.rightEnd = Obj("rightEnd", trees, 400, -300).transform;
		bg.leftEnd.localScale = bg.rightEnd.localScale = new Vector3(3, 3, 1);
		// Tree passes no parent to Obj, so both prefabs sit at the scene root and not under
		// gravityMode.
		bg.leftTreePrefab = Tree("leftTree");
		bg.rightTreePrefab = Tree("rightTree");
		bg.aniHodler = ani;
		Back(root);
		return root;
	}

	static GameObject Tree (string name){
		GameObject tree = Obj(name);
		Add<UISprite>(Obj("leaves", tree)).spriteName = "tree";
		return tree;
	}

	static GameObject Finger (){
		GameObject root = Obj("fingerMode");
		Add<EngineCtl>(root);
		Add<HelpLoader>(root).StateOn = HelpState.Finger;
		// The pad's 300-unit collider and padBg share the position (0, -100), but padBg is a
		// sibling rather than a child; bg.logic ties the background to the pad.
		GameObject pad = Button("pad", root, 0, -100, 300);
		MotorLogic logic = Add<MotorLogic>(pad);
		logic.maxArea = 100;
		logic.resetSpeed = 1;
		logic.resetAngleSpeed = 5;
		GameObject padBg = Obj("padBg", root, 0, -100);
		Add<MeshFilter>(padBg).sharedMesh = Quad();
		FingerBgLogic bg = Add<FingerBgLogic>(padBg);
		bg.uvAnimation = Add<UvAnimation>(padBg);
		bg.maxSpeed = 1;
		bg.logic = logic;
		Back(root);
		return root;
	}

	// Four points a segment: anchor, control, anchor, control.
	static readonly Vector2[][] routes = {
		new[]{ new Vector2(0, 0), new Vector2(100, 200), new Vector2(400, 0), new Vector2(300, 200),
			new Vector2(400, 0), new Vector2(300, -200), new Vector2(0, 0), new Vector2(100, -200) },
		new[]{ new Vector2(-300, -100), new Vector2(-300, 200), new Vector2(300, -100), new Vector2(300, 200) },
		new[]{ new Vector2(-200, 0), new Vector2(0, 300), new Vector2(200, 0), new Vector2(0, -300) },
	};

	/// <summary>
	/// Route i takes routes[i] as its curve and starts at that curve's first point. For example,
	/// route 1 starts at (-300, -100). Route 0 has eight points, which makes two segments; the
	/// other routes have one each. The route toggles sit at x = -300, -200 and -100.
	/// </summary>
	static GameObject Path (){
		GameObject root = Obj("pathMode");
		Add<HelpLoader>(root).StateOn = HelpState.Path;
		GameObject auto = Obj("auto", root);
		AutoLogic logic = Add<AutoLogic>(auto);
		var bts = new GameObject[3];
		var paths = new GameObject[3];
		var poses = new Transform[3];
		var lines = new LinePositions[3];
		for(int i = 0; i < 3; i++){
			bts[i] = Toggle("route" + i, root, -300 + i * 100, 250);
			paths[i] = Obj("path" + i, auto);
			lines[i] = Add<LinePositions>(paths[i]);
			lines[i].points = routes[i];
			poses[i] = Obj("start" + i, auto, routes[i][0].x, routes[i][0].y).transform;
		}
		// GetField returns null for a name the class does not declare, so a misspelt field name
		// makes Build.Set throw a NullReferenceException.
		Set(logic, "bts", bts);
		Set(logic, "paths", paths);
		Set(logic, "poses", poses);
		// Indexed like the routes: route 0 starts Left, route 1 Stop, route 2 Right.
		Set(logic, "initDir", new[]{ CarDir.Left, CarDir.Stop, CarDir.Right });
		Set(logic, "lines", lines);
		// The car is a 10-unit box at auto's origin, so the route triggers can meet it.
		GameObject car = Button("pathCar", auto, 0, 0, 10);
		Set(logic, "car", car.transform);
		// The toggles with on, off and icon children go to AutoLogic at y = -250, and a second
		// pair with their own button scripts and sprites sits above them at y = -150.
		logic.StartBt = Toggle("startBt", root, 300, -250);
		logic.SpeedBt = Toggle("speedBt", root, 400, -250);
		logic.normalSpeed = 100;
		logic.highSpeed = 200;
		logic.angSync = 5;
		logic.angSmooth = 10;
		logic.center = auto.transform;
		AutoStartBt start = Add<AutoStartBt>(Button("startBt2", root, 300, -150));
		Add<UISprite>(start.gameObject);
		start.playName = "play";
		start.stopName = "stop";
		AutoSpeedBt speed = Add<AutoSpeedBt>(Button("speedBt2", root, 400, -150));
		Add<UISprite>(speed.gameObject);
		speed.normSpeedName = "normal";
		speed.highSpeedName = "high";
		speed.disableSpeedName = "disabled";
		// The trigger is a child of path0, which sits at auto's origin. A 20-unit box at (200,
		// 150) overlaps the 10-unit car box when the centres are less than (20 + 10) / 2 = 15
		// apart on each axis. For example, a car at (190, 150) is 10 away, and 10 * 2 < 30.
		GameObject turn = Button("turnRight", paths[0], 200, 150, 20);
		turn.collider.isTrigger = true;
		DirectionTrigger once = Add<DirectionTrigger>(turn);
		once.dir = CarDir.Right;
		once.times = 1;
		// Placed as the mirror of the turn trigger, below the x axis.
		GameObject flip = Button("flip", paths[0], 200, -150, 20);
		flip.collider.isTrigger = true;
		Add<FlipTrigger>(flip);
		Back(root);
		return root;
	}
}
