/*
 * Destroys this object when the assigned button, or this object itself, is clicked, unless
 * PanelManage.isActiving is set; it can also show a warning panel when no car is paired.
 */
using UnityEngine;

public class CloseMe : MonoBehaviour
{
    public GameObject bt;
    public bool checkConnect;

    void Awake()
    {
        GameObject g = bt;
        // With no button assigned, this object is the click target.
        if (!g)
        {
            g = base.gameObject;
        }
        UIEventListener.Get(g).onClick = OnClickBt;
    }

    void OnClickBt(GameObject go)
    {
        if (PanelManage.isActiving)
        {
            return;
        }
		// Unity destroys the object at the end of the frame, so the pairing check below still
		// runs.
		Destroy(gameObject);
        if (checkConnect && !CarApi.isPaired)
        {
            PanelManage.ShowPanel("warning");
        }
    }
}
