/*
 * While the mouse drags this object, it moves to the cursor's viewport position and sends its
 * number and screen position to DrawCurve.use.
 */
using UnityEngine;

public class CurvePointControl : MonoBehaviour
{

    public int objectNumber;
    public GameObject controlObject;
    public GameObject controlObject2;

    void OnMouseDrag()
    {
        transform.position = DrawCurve.cam.ScreenToViewportPoint(Input.mousePosition);
        DrawCurve.use.UpdateLine(objectNumber, Input.mousePosition, gameObject);
    }
}
