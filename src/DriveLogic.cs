/*
 * Drives the car by tilting the device: while the static start flag is set, each frame turns the
 * accelerometer reading into a forward/back speed and a steering value in MotorControl, each
 * between -1 and 1. When start is off, both values ease back to zero at resetSpeed and
 * resetAngleSpeed. Enabling loads a texture set into three materials and starts the engine;
 * disabling clears the textures and start and ends the engine.
 */
using UnityEngine;

public class DriveLogic : MonoBehaviour
{
	static bool _start = false;
	public Material bgMat, landMat, panelMat;
	float x = 0, y = 0, z = 0;
	
	Vector3 g;
	float thetaX,thetaY,thetaZ;
    float phiX,phiY;
	public static bool start
	{
		get
		{
			return _start;	
		}
		set
		{
			_start = value;
		}
	}
    public float resetAngleSpeed;
    public float resetSpeed;
    public Vector3 accDbg;
	void OnEnable()
	{
        var t = System.DateTime.Now.TimeOfDay;
        // Before 7:00 or after 18:00 the _light textures are loaded, otherwise _day.
        bool l = t < new System.TimeSpan(7, 0, 0) || t > new System.TimeSpan(18, 0, 0);

        string s = l ? "_light" : "_day";
        Texture2D bgT = Resources.Load("g_bg" + s) as Texture2D;
        bgMat.mainTexture = bgT;
        Texture landT = Resources.Load("g_land" + s) as Texture;
        landMat.mainTexture = landT;
        Texture panelT = Resources.Load("g_pnl" + s) as Texture;
        panelMat.mainTexture = panelT;

		MotorControl.StartEngine();		
        
	}
    void OnDisable()
    {

        bgMat.mainTexture = null;
        landMat.mainTexture = null;
        panelMat.mainTexture = null;
        start = false;
		MotorControl.EndEngine();
    }
    void OnApplicationPause(bool pause)
    {
        start = false;
    }
	void Update()
	{
        if (start)
        {
            // g is the normalized reading remapped to (-y, x, -z).
            Vector3 acc = Input.acceleration.normalized;
            float ax = acc.x;
            acc.x = -acc.y;
            acc.y = ax;
            g = new Vector3(acc.x, acc.y, -acc.z);

            Vector3 flat = new Vector3(g.x, 0, g.z);
            // thetaX measures tilt of g's horizontal part from forward; when g.x is zero or
            // negative (phiX >= 0) it is mirrored to 360 - thetaX, spanning 0 to 360.
            thetaX = Vector3.Angle(flat, Vector3.forward);
            thetaY = Vector3.Angle(g, Vector3.up);
            phiX = Vector3.Dot(g, Vector3.left);
            phiY = Vector3.Dot(g, Vector3.up);
            if (phiX >= 0)
            {
                thetaX = 360f - thetaX;
            }

            float speed;
            // Speed bands: 0–30 ramps from full forward to 0, 30–60 is a dead zone, 60–90 ramps
            // toward full reverse, 90–180 is full reverse, 180 and up full forward. Example:
            // thetaX 15 gives 0.5, 75 gives -0.5.
            if (thetaX >= 180)
            {
                speed = 1;
            }
            else if (thetaX >= 90)
            {
                speed = -1;
            }
            else if (thetaX < 30)
            {
                speed = (30 - thetaX) / (30);
            }
            else if (thetaX > 60)
            {
                speed = -(thetaX - 45 - 15) / (30);
            }
            else
            {
                speed = 0;
            }
            MotorControl.speed = speed;
            if (g.z <= 0 && thetaX > 150)
            {
                thetaY = 360 - thetaY;
            }
            
            float wheel;

            // Steering bands: 45 or less, or above 270, is -1; 45–75 ramps toward 0; 75–105 is a
            // dead zone; 105–135 ramps toward 1; 135 to 270 is 1. Example: thetaY 120 gives 0.5,
            // 60 gives -0.5.
            if(thetaY<=45||thetaY>270)
            {
                wheel = -1;
            }
            else if (thetaY >= 135)
            {
                wheel = 1;
            }
            else if (thetaY > 105)
            {
                wheel = (thetaY - 90 - 15) / 30;
            }
            else if (thetaY < 75)
            {
                wheel = -(75 - thetaY) / 30;
            }
            else
            {
                wheel = 0;
            }

            MotorControl.wheel = wheel;
            
        }
        else
        {
            // MoveTowards lands exactly on 0 without overshooting.
            MotorControl.speed = Mathf.MoveTowards(MotorControl.speed, 0, Time.deltaTime * resetSpeed);
            MotorControl.wheel = Mathf.MoveTowards(MotorControl.wheel, 0, Time.deltaTime * resetAngleSpeed);
        }
	}
}
