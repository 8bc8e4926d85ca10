using UnityEngine;

public class WheelElement : MonoBehaviour {

    private float z;

    public WheelControl control;
    public float rotDamping = 1F;
    public float rotDelta = 1F;

    private void Awake()
    {
        z = control.targetWheel;
    }

    void LateUpdate () 
    {
        var zt = control.targetWheel;

        // Snapping within rotDelta ends the otherwise endless approach of LerpAngle.
        if (Mathf.Abs(z - zt) < rotDelta)
        {
            z = zt;
        }
        else
        {
            // Each frame closes a fraction of the gap given by deltaTime × rotDamping.
            z = Mathf.LerpAngle(z, zt, Time.deltaTime * rotDamping);
        }

        var lae = transform.localEulerAngles;
        lae.z = z;

        transform.localEulerAngles = lae;
    }
}
