/*
 * On click, asks PanelManage to show the panel named by Target.
 */
using UnityEngine;

public class ActivePanel : MonoBehaviour
{
	public string Target;
	private void OnClick()
	{
		PanelManage.ShowPanel(Target);
	}
}
