/*
 * Click activates Target via PanelRoot; an ActiveState other than -1 also sets its NavMenu state.
 */
using UnityEngine;

public class ActiveNavMenu : MonoBehaviour
{
	public GameObject Target;
	public int ActiveState=-1;
	private void OnClick()
	{
		PanelRoot.Active(Target);
		if (ActiveState!=-1)
		{			
		 	Target.GetComponent<NavMenu>().SetState(ActiveState);
		}
	}
}
