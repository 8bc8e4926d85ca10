/*
 * Turns a press and drag on a wheel collider into a steering angle. Each drag adds the signed
 * angle between the previous and current hit points in local space, clamped to ±maxAngle. While
 * the wheel isn't held and the record panel isn't playing, the angle eases back to zero. Every
 * frame the angle is written to MotorControl.wheel as angle / maxAngle.
 */
using UnityEngine;

public class WheelControl : MonoBehaviour
{
    private float lastAngle;
    
    
    
    [System.NonSerialized]
    private float _targetWheel;
    public float maxAngle;

    public RecordPanel recordPanel;

    public float dragSpeed = 1F;

    public float resetAngleSpeed = 15F;

    public float targetWheel
    {
        get { return _targetWheel; }
        // Outside writes are dropped while the user holds the wheel, so the drag keeps control.
        set { if(!_manualWheel) { _targetWheel = value; }}
    }


    void OnEnable()
    {

    }
    void OnDisable()
    {
        
    }


    Vector3 lp;

    private bool _manualWheel;
    void OnPress(bool isDown)
    {
        _manualWheel = isDown;
        lp = UICamera.lastHit.point;
        lp = transform.InverseTransformPoint(lp);
        // Flattening to z = 0 keeps angles measured in the wheel's own plane.
        lp.z = 0;
    }

    void OnDrag(Vector2 mov)
    {
        if (UICamera.lastHit.collider == collider)
        {
            var p = UICamera.lastHit.point;
            p = transform.InverseTransformPoint(p);
            p.z = 0;

            // Rotating the previous point +90° about z gives its perpendicular, and the dot
            // product's sign gives the turn direction: lp (1,0) to p (0,1) gives dot 1, so 90 is
            // added.
            float dot = Vector3.Dot(Quaternion.Euler(new Vector3(0, 0, 90))*lp, p);

            
            var ang = Vector3.Angle(lp, p);
            if (dot > 0)
            {
                _targetWheel += ang;
            }
            else
            {
                _targetWheel -= ang;
            }

            if (Mathf.Abs(_targetWheel) > maxAngle)
            {
                _targetWheel = Mathf.Sign(_targetWheel) * maxAngle;
            }

            lp = p;
        }
    }



    private void LateUpdate()
    {
        if (!recordPanel.IsPlaying && !_manualWheel)
        {
            _targetWheel = Mathf.MoveTowards(_targetWheel, 0F, Time.deltaTime*resetAngleSpeed);
        }

        MotorControl.wheel = _targetWheel / maxAngle;
    }
}
