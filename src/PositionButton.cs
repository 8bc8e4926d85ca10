/*
 * Moves a toggle button's icon to the position of its "on" or "off" child.
 */
using UnityEngine;

public class PositionButton : MonoBehaviour
{
	public Vector3 onPos;
	public Vector3 offPos;
	public Transform icon;
	
	public static void SetState(GameObject btSoundOn, bool isSoundOn)
	{
		// On first use the component is added to the button and caches the local positions of its
		// "on", "off" and "icon" children.
		PositionButton b = btSoundOn.GetComponent<PositionButton>();
		if (!b) {
			b = btSoundOn.AddComponent <PositionButton>();
			b.onPos = btSoundOn.transform.FindChild("on").localPosition;
			b.offPos = btSoundOn.transform.FindChild("off").localPosition;
			b.icon = btSoundOn.transform.FindChild("icon");
		}
		b.icon.localPosition = isSoundOn?b.onPos:b.offPos;
	}
}
