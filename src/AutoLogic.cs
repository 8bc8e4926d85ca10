/*
 * Runs an automatic-drive mode: the bts buttons pick one of several paths, a start button toggles
 * motion and a speed button toggles between two speeds. The static isStart and isHighSpeed
 * properties hold state that other scripts read and set; they update the buttons' on/off children
 * and push speed and direction into MotorControl. Because they go through _it, Awake must run
 * before either is set. While started, Update advances a distance along the selected
 * LinePositions, places the car there, and turns it toward the direction of travel once it has
 * moved far enough.
 */
using UnityEngine;

public class AutoLogic : MonoBehaviour {
	[SerializeField]
	GameObject[] bts;
	[SerializeField]
	GameObject[] paths;
	[SerializeField]
	Transform[] poses;
	[SerializeField]
	CarDir[] initDir;
	[SerializeField]
	LinePositions[] lines;
	static bool _isStart = false;
	static bool _isHighSpeed = false;
	static AutoLogic _it;
    int _currentIndex = -1;
    public GameObject StartBt;
    public GameObject SpeedBt;
    [SerializeField]
    Transform car;
    /// <summary>
    /// Direction saved when stopping and handed back to MotorControl when starting again.
    /// </summary>
    CarDir lastCarDir;
    /// <summary>
    /// Distance travelled along the current line; reset to 0 whenever a new mode is chosen.
    /// </summary>
    float cpos = 0;
    public float normalSpeed;
    public float highSpeed;
    public float angSync;
    public float angSmooth;
    /// <summary>
    /// Car position at the last heading update; the heading changes only after the car has moved
    /// angSync away from it.
    /// </summary>
    Vector3 lastAngSyncPos;
    float targetZ;
    public Transform center;
    float ctime = 0;


    public static bool isHighSpeed
    {
        get { return _isHighSpeed; }
        set
        {

            // Only a real change does anything, so setting the same value twice leaves the buttons
            // and motor alone.
            if (_isHighSpeed != value)
            {
                _isHighSpeed = value;

                _it.SpeedBt.transform.FindChild("on").gameObject.SetActiveRecursively(isHighSpeed);
                _it.SpeedBt.transform.FindChild("off").gameObject.SetActiveRecursively(!isHighSpeed);

                if (isStart)
                {
                    // High speed sends 1 and normal 0.5; while stopped the motor stays at 0 until
                    // start is set.
                    MotorControl.speed = isHighSpeed ? 1 : 0.5f;
                }
            }

        }
    }

    public static bool isStart
    {
        get { return _isStart; }
        set
        {

            if (_isStart != value)
            {
                _isStart = value;

                _it.StartBt.transform.FindChild("on").gameObject.SetActiveRecursively(isStart);
                _it.StartBt.transform.FindChild("off").gameObject.SetActiveRecursively(!isStart);
                if (value)
                {
                    MotorControl.speed = isHighSpeed ? 1 : 0.5f;
                    MotorControl.carDir = _it.lastCarDir;
                }
                else
                {
                    // Stopping remembers the current direction, then halts the motor with speed 0
                    // and CarDir.Keep.
                    _it.lastCarDir = MotorControl.carDir;
                    MotorControl.speed = 0;
                    MotorControl.carDir = CarDir.Keep;

                }

            }

        }
    }


	void Awake(){
        _it = this;
        UIEventListener.Get(StartBt).onClick = go =>
            {
                isStart = !isStart;
            };

        UIEventListener.Get(SpeedBt).onClick = go =>
        {
            isHighSpeed = !isHighSpeed;
        };


        // Start and speed buttons begin with their on child hidden, matching both flags being
        // false.
        StartBt.transform.FindChild("on").gameObject.SetActiveRecursively(false);
        SpeedBt.transform.FindChild("on").gameObject.SetActiveRecursively(false);

        UIEventListener.Get(bts[0]).onClick = (go)=>{
			ActiveMode(0);
		};

        UIEventListener.Get(bts[1]).onClick = (go) =>{
			ActiveMode(1);
		};
		
		UIEventListener.Get(bts[2]).onClick = (go)=>{
			ActiveMode(2);
		};



		ActiveMode(0);
	}
	
	void OnApplicationPause(bool pause){
		isStart = false;
	}
	
	void ToggleSpeed(){
		isHighSpeed = !isHighSpeed;
		
		SpeedBt.transform.FindChild("on").gameObject.SetActiveRecursively(isHighSpeed);
		SpeedBt.transform.FindChild("off").gameObject.SetActiveRecursively(!isHighSpeed);

		if(isStart){
			MotorControl.speed = isHighSpeed?1f:0.5f;	
		}
		
	}
	void OnEnable(){
		// Picks the first mode only if none was chosen yet, so re-enabling keeps the last mode.
		if(_currentIndex==-1)ActiveMode(0);
		MotorControl.StartEngine();
	}
    void OnDisable()
    {
        isStart = false;
		MotorControl.EndEngine();

		foreach (var line in lines) {
			line.Clear();	
		}
    }
	void ActiveMode(int toindex){
		// Reselecting the current mode returns early, so the car is not reset to its start pose.
		if(toindex==_currentIndex)return;
		// Switching mode first stops the car and returns to normal speed.
		isHighSpeed = false;
		isStart = false;
		cpos = 0;
		// paths, bts, poses, initDir and lines are all indexed by the mode number and must line
		// up; bts needs at least as many entries as paths.
		for (int i = 0; i < paths.Length; i++) {
			paths[i].active = i==toindex;
			Transform b;	
			b = bts[i].transform.FindChild("on");
			if(b){
				b.gameObject.active = i==toindex;
			}
			b = bts[i].transform.FindChild("off");
			if(b){
				b.gameObject.active = i!=toindex;
			}

		}
		
		Transform posTran = poses[toindex];

		car.position = posTran.position;
		car.rotation = posTran.rotation;
		lastAngSyncPos = posTran.position;
		lastCarDir = initDir[toindex];
        _currentIndex = toindex;

    }
    void Update()
    {
        
		if(isStart){
            LinePositions lp = lines[_currentIndex];
			// Example: with normalSpeed 2 and a 0.02 s frame, cpos grows by 0.04.
			cpos += Time.deltaTime * ( isHighSpeed?highSpeed:normalSpeed );
			Vector3 pos = lp.GetPos(cpos);
			if(Vector3.Distance(lastAngSyncPos,pos)>=angSync){
				// Heading is the angle between the travel step and Vector3.left, signed by whether
				// y fell or rose, plus 180. Example: a step straight along +x gives angle 180,
				// Mathf.Sign(0) is 1, so targetZ is 360.
				targetZ = Mathf.Sign(lastAngSyncPos.y-pos.y) * Vector3.Angle(pos-lastAngSyncPos,Vector3.left)+180;
				Vector3 angle = car.localEulerAngles;
				// Rotation eases toward targetZ instead of snapping; a larger angSmooth turns
				// faster.
				angle.z = Mathf.LerpAngle(angle.z,targetZ,Time.deltaTime*angSmooth);
				car.localEulerAngles = angle;
				lastAngSyncPos = pos;
			}
			
			// The car is placed by localPosition, so GetPos results act as positions in the car's
			// parent space.
			car.localPosition = pos;
		}
	}
    

}
